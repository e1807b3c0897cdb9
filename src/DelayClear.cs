/*
 * Destroys its own object once secondClear seconds of game time have passed since Start.
 */
using UnityEngine;

public class DelayClear : MonoBehaviour
{
    public float secondClear = 0.25f;

    private float startTime;

    private void Start()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        if(Time.time - startTime >= secondClear)
		{
            Destroy(gameObject);
        }
    }
}
