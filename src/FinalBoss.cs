/*
 * Runs a boss that chases a separate target Transform rather than the player, stops to shoot, and
 * grants a key when beaten. Update feeds attackAni to the animator, rolls a random attack, faces
 * and moves toward target, and checks for death. BossAttack fires after a wind-up and then clears
 * attackAni, which freezes movement until then. Touching a "BossFollow" collider moves target to a
 * random point in the x1–x2, y1–y2 box. Damage, SpeedDrop, Flash and Death work as in the other
 * enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalBoss : MonoBehaviour
{
    public Transform target;
    public Transform player;
    public float speed = 0.5f;
    public float distance = 2.7f;
    /// <summary>
    /// 200 hits means 200 "NA" contacts or 40 "SA" hits, with SA counted at most once per 0.8 s.
    /// </summary>
    public int hitCount = 200;
    private float maxSpeed;
    public float bulletOffset = 0.1f;
    private float ySpeed;
    public bool fly = true;
    public GameObject explode;
    public GameObject enemyBullet;
    public bool bullet;
    public bool boss;
    [SerializeField]
    private bool attackAni;
    private int number;

    public float x1;
    public float x2;
    public float y1;
    public float y2;

    private Animator animator;
    protected float timer;
    private float delayAmount = 0.8f;
    [SerializeField]
    private SpriteRenderer sr;

    void Start()
    {
        maxSpeed = speed;
        sr = gameObject.GetComponent<SpriteRenderer>();
        animator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        timer += Time.deltaTime;
        // The animator gets the value from before this frame's attack roll, so a new attack shows
        // one frame later.
        animator.SetBool("BossAttack", attackAni);
        // Integer range 1–299, so about one roll in 299 succeeds, and only when both target and
        // player are within distance.
        number = Random.Range(1, 300);
        if (number == 5 && bullet && Vector2.Distance(transform.position, target.position) < distance && Vector2.Distance(transform.position, player.position) < distance)
        {
            attackAni = true;
            transform.Translate(Vector3.zero);
            StartCoroutine(BossAttack());
        }

        transform.LookAt(target.position);
        if (target.position.x < transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else
        {
            transform.eulerAngles = new Vector2(0, 0);
        }

        if (transform.position.y < target.position.y && fly)
        {
            // The vertical step is 1.5 times the horizontal one; e.g. speed 0.5 at 0.02 s gives
            // 0.01 across and 0.015 up or down.
            ySpeed = Mathf.Abs(speed * Time.deltaTime * 1.5f);
        }
        else if (transform.position.y > target.position.y && fly)
        {
            ySpeed = Mathf.Abs(speed * Time.deltaTime * 1.5f) * -1;
        }
        else
        {
            ySpeed = 0;
        }

        if (Vector2.Distance(transform.position, target.position) < distance && !attackAni)
        {
            transform.Translate(new Vector3(speed * Time.deltaTime, ySpeed, 0));
        }

        if (hitCount <= 0)
        {
            // No KillCheck is made here, so beating the boss leaves GamePlay.notKill unchanged.
            if (boss)
            {
                GamePlay.instance.GotKey(1);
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

        if (collision.gameObject.tag == "BossFollow")
		{
            target.transform.position = new Vector2(Random.Range(x1, x2), Random.Range(y1, y2));
		}
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Keeps re-rolling target every physics step for as long as the boss stays on the
        // BossFollow collider.
        if (collision.gameObject.tag == "BossFollow")
        {
            target.transform.position = new Vector2(Random.Range(x1, x2), Random.Range(y1, y2));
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

    IEnumerator BossAttack()
	{
        // After a 0.6 s wind-up the bullet appears 0.8 units to the side facing target; attackAni
        // clears 0.5 s later, so the boss holds still for 1.1 s in all.
        yield return new WaitForSeconds(0.6f);
        if (target.position.x < transform.position.x)
        {
            Instantiate(enemyBullet, new Vector3(transform.position.x - 0.8f, transform.position.y - bulletOffset, transform.position.z), transform.rotation);
        }
        else
        {
            Instantiate(enemyBullet, new Vector3(transform.position.x + 0.8f, transform.position.y - bulletOffset, transform.position.z), transform.rotation);
        }
        SoundManeger.instance.SdBossAttack();
        yield return new WaitForSeconds(0.5f);
        attackAni = false;
    }
}
