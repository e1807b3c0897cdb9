/*
 * Walks an enemy back and forth between the left and right x bounds and removes it after enough
 * hits. Update flips direction and sprite at each bound, then translates by direction × speed ×
 * frame time. An "NA" contact costs one hit and destroys that object. An "SA" contact costs five
 * hits but counts at most once every 0.8 s, so with hitCount 5 one SA hit or five NA hits end it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyEasy : MonoBehaviour
{
    public GameObject explode;

    public float speed = 1f;
    public float right = 0.2f;
    public float left;
    private Vector3 walkAmount;
    /// <summary>
    /// Starts at 0.5, so the first leg walks at half speed; once a bound is reached it is set to
    /// ±1.
    /// </summary>
    public float direction = 0.5f;
    public int hitCount = 5;
    private float maxSpeed;
    protected float timer;
    private float delayAmount = 0.8f;
    [SerializeField]
    private SpriteRenderer sr;

    void Start()
    {
        maxSpeed = speed;
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        timer += Time.deltaTime;
        walkAmount.x = direction * speed * Time.deltaTime;
        if(transform.position.x >= right)
		{
            transform.localScale = new Vector2(-1, 1);
            direction = -1f;
        }
        else if (transform.position.x <= left)
        {
            transform.localScale = new Vector2(1, 1);
            direction = 1f;
        }
        transform.Translate(walkAmount);

        if (hitCount <= 0)
        {
            GamePlay.instance.KillCheck();
            StartCoroutine(Death(0.2f));
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "NA")
		{
            StartCoroutine(SpeedDrop(0.1f));
            StartCoroutine(Flash());
            Destroy(collision.gameObject);
            hitCount -= 1;
        }

        if (collision.gameObject.tag == "SA" && timer >= delayAmount)
		{
            timer = 0;
            StartCoroutine(SpeedDrop(0.1f));
            StartCoroutine(Flash());
            hitCount -= 5;
        }
    }

    IEnumerator Death(float sec)
    {
        yield return new WaitForSeconds(sec);
        Instantiate(explode, transform.position, transform.rotation);
        SoundManeger.instance.SdEnemyDie();
        Destroy(gameObject);
    }
    /// <summary>
    /// Drops speed to 0.05 for the given seconds, then restores the value captured in Start.
    /// </summary>
    IEnumerator SpeedDrop(float sec)
	{
        speed = 0.05f;
        yield return new WaitForSeconds(sec);
        speed = maxSpeed;
	}
    IEnumerator Flash()
    {
        for(int i = 0; i < 3; i++)
		{
            sr.color = new Color(1f, 0.5f, 0.5f, 1f);
            yield return new WaitForSeconds(0.1f);
            sr.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
