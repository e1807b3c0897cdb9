/*
 * Opens for a player holding a key: it spends one key, disables the collider so it cannot open
 * twice, and lifts the door 0.6 units.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private Collider2D cd;

    private void Start()
    {
        cd = gameObject.GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && GamePlay.instance.key > 0 && cd.enabled)
		{
            GamePlay.instance.UseKey();
            GetComponent<Collider2D>().enabled = false;
            transform.position = new Vector2(transform.position.x, transform.position.y + 0.6f);
            SoundManeger.instance.SdDoor();
        }
    }
}
