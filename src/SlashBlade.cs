/*
 * Sends a spawned blade sideways in the facing of the first object tagged target and destroys it
 * after secondDestroy seconds. A localScale.x of exactly 1 sends it right and −1 sends it left.
 * Any other value leaves both flags set, and the blade goes left.
 */
using UnityEngine;

public class SlashBlade : MonoBehaviour
{
    public float speed = 6f;
    public float secondDestroy = 0.2f;
    GameObject player;

    public string target;
    public bool enemy;

    private float startTime;

    private bool checkRight = true;
    private bool checkLeft = true;

    void Start()
    {
        startTime = Time.time;
        player = GameObject.FindWithTag(target);
        if(player.transform.localScale.x == 1)
        {
            checkLeft = false;
        }
        else if(player.transform.localScale.x == -1)
        {
            checkRight = false;
        }
    }

    void Update()
    {
        if(checkLeft)
		{
            transform.Translate(Vector2.left * speed * Time.deltaTime);
            transform.localScale = new Vector2(-1, 1);
        }
        else if(checkRight)
		{
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            transform.localScale = new Vector2(1, 1);
        }

        if (Time.time - startTime >= secondDestroy)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // With enemy set, the blade is removed when it touches the player.
        if (collision.gameObject.tag == "Player" && enemy)
        {
            Destroy(gameObject);
        }     
    }
}
