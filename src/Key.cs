/*
 * Gives the player one key on contact and deactivates the pickup so it cannot trigger again.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GamePlay.instance.GotKey(1);
            gameObject.SetActive(false);
            SoundManeger.instance.SdItem();
        }
    }
}
