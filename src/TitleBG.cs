/*
 * Moves the object along x each frame and reverses it at the left and right bounds, with speed
 * scaling the step.
 */
using UnityEngine;

public class TitleBG : MonoBehaviour
{
    public float speed = 1;
    public float right = 0.2f;
    public float left;
    public float direction = 0.5f;
    Vector3 walkAmount;

    // Update is called once per frame
    void Update()
    {
        // The step uses the direction from before the bound check, so the object can pass a bound
        // by one step. The initial 0.5 halves the speed until the first bound is reached.
        walkAmount.x = direction * speed * Time.deltaTime;

        if(transform.position.x >= right)
            direction = -1;
        else if(transform.position.x <= left)
            direction = 1;

        transform.Translate(walkAmount);
    }
}
