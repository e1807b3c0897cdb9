/*
 * Moves a background layer by parallaxEffect times the camera's x and shifts its start by one
 * sprite width whenever the camera passes it, so the layer tiles endlessly.
 */
using UnityEngine;

public class ParallaxBG : MonoBehaviour
{
    private float length, startPos;
    public GameObject cam;
    public float parallaxEffect;
    void Start()
    {
        startPos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    // Update is called once per frame
    void Update()
    {
        float dist = cam.transform.position.x * (1 - parallaxEffect);
        float distMove = cam.transform.position.x * parallaxEffect;

        transform.position = new Vector2(startPos + distMove, transform.position.y);

        // e.g. width 10, effect 0.3, camera x 15: dist is 10.5, which is more than 10, so startPos
        // becomes 10.
        if(dist > startPos + length)
        {
            startPos += length;
        }
        else if (dist < startPos - length)
        {
            startPos -= length;
        }
    }
}
