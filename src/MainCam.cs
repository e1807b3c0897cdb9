/*
 * Follows target with SmoothDamp and places it at a viewport x that stays centred between 0 and
 * xPosEnd and slides toward the screen edges beyond them.
 */
using UnityEngine;

public class MainCam : MonoBehaviour
{
    public float dampTime = 0.15f;
    public float yOffset = 0.4f;
    public Vector3 velocity = Vector3.zero;
    public Transform target;
    private Camera cam;

    public float xPosEnd;
    private float xPos; 

    private void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if(target.position.x <= 0)
        {
            // Left of 0 the target drifts left on screen; e.g. x = −2 gives 0.15·(−2)+0.5 = 0.2,
            // the lowest allowed.
            xPos = 0.15f * target.position.x + 0.5f;
            if(xPos <= 0.2f)
            {
                xPos = 0.2f;
            }
        }
        else if(target.position.x >= xPosEnd)
        {
            xPos = 0.15f * (target.position.x - xPosEnd) + 0.5f;
            if (xPos >= 0.8f)
            {
                xPos = 0.8f;
            }
        }
        else
        {
            xPos = 0.5f;
        }

        if (target)
        {
            Vector3 point = cam.WorldToViewportPoint(target.position);
            // delta is how far the camera must move so the target lands at (xPos, yOffset) in the
            // viewport.
            Vector3 delta = target.position - cam.ViewportToWorldPoint(new Vector3(xPos, yOffset, point.z));
            Vector3 destination = transform.position + delta;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
