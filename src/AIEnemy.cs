/*
 * Drives an enemy that chases a target Transform once it is within range, sometimes fires a
 * bullet, and dies after enough hits. Update does the per-frame work in order: a random fire roll,
 * facing, vertical and forward movement, then the death check. Trigger contacts subtract hits and
 * start SpeedDrop and Flash, which share the speed field and sprite colour with Update. At zero
 * hits it reports to GamePlay and gives a key once if it is a boss. After 0.2 s it spawns the
 * explosion and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIEnemy : MonoBehaviour
{
    public Transform target;
    public float speed = 0.5f;
    public float distance = 2.7f;
    public int hitCount = 5;
    private float maxSpeed;
    public float bulletOffset = 0.1f;
    private float ySpeed;
    public bool fly = true;
    public GameObject explode;
    public GameObject enemyBullet;
    public bool bullet;
    public bool boss;
    private int number;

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
        // Random.Range on ints excludes the upper bound, so 5 comes up about once in 599 frames; a
        // shot also needs bullet set and the target within distance.
        number = Random.Range(1, 600);
        if(number == 5 && bullet && Vector2.Distance(transform.position, target.position) < distance)
		{
            Instantiate(enemyBullet, new Vector3(transform.position.x, transform.position.y - bulletOffset, transform.position.z), transform.rotation);
            SoundManeger.instance.SdBullet();
        }

        transform.LookAt(target.position);
        if(target.position.x < transform.position.x)
		{
            // A yaw of 180 turns the local x axis to point left, so the positive x step in
            // Translate below heads toward the target's side.
            transform.eulerAngles = new Vector2(0, 180);
        }
        else
        {
            transform.eulerAngles = new Vector2(0, 0);
        }

        if (transform.position.y < target.position.y && fly)
        {
            ySpeed = Mathf.Abs(speed * Time.deltaTime);
        }
        else if(transform.position.y > target.position.y && fly)
        {
            ySpeed = Mathf.Abs(speed * Time.deltaTime) * -1;
        }
        else
        {
            ySpeed = 0;
        }

        // Chasing happens only inside distance; e.g. speed 0.5 at 0.02 s per frame moves 0.01
        // units along x, plus ySpeed on y.
        if (Vector2.Distance(transform.position, target.position) < distance)
        {
            transform.Translate(new Vector3(speed * Time.deltaTime, ySpeed, 0));
        }

        if (hitCount <= 0)
        {
            GamePlay.instance.KillCheck();

            if (boss)
			{
                GamePlay.instance.GotKey(1);
                // Clearing boss keeps the key from being given again on later frames while
                // hitCount stays at or below zero.
                boss = false;
            }
            StartCoroutine(Death(0.2f));
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "NA")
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
    IEnumerator SpeedDrop(float sec)
    {
        speed = 0.05f;
        yield return new WaitForSeconds(sec);
        speed = maxSpeed;
    }
    IEnumerator Flash()
    {
        for (int i = 0; i < 3; i++)
        {
            sr.color = new Color(1f, 0.5f, 0.5f, 1f);
            yield return new WaitForSeconds(0.1f);
            sr.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
