/*
 * Controls the player: health and mana upkeep, movement, jumping, two attacks, a dash and taking
 * hits. Update clamps hp and mp, regenerates mp and refreshes the UI. It stops early while dashing
 * or hit-flashing; otherwise it reads input for running, facing, jumping, the Z attack, the X
 * special and the Shift dash. Dash and TakeDamage change velocity, gravity and the collider
 * through coroutines that set isDashing and isFlash, which lock input until they finish. Trigger
 * contacts with pickups and enemy objects add health or call TakeDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    [SerializeField]
    public float speed = 2f, jumpSpeed = 3.5f;

    [SerializeField]
    public float fireRate = 0.1f;
    [SerializeField]
    public float nextFireRate;

    public GameObject hitArea;

    [SerializeField]
    public float speRate = 1f;
    [SerializeField]
    public float nextSpeRate;
    public GameObject speArea;

    private Rigidbody2D rb;
    private Animator animator;

    public int hp = 100;
    /// <summary>
    /// Set from hp in Start, so the inspector value of hp is both the starting health and its cap.
    /// </summary>
    private int maxHp;
    public Text healthText;
    public Slider barHp;

    public int mp = 50;
    private int maxMp;
    public Text mpText;
    public Slider mpBar;

    protected float timer;
    /// <summary>
    /// Seconds per point of mana regeneration.
    /// </summary>
    private float delayAmount = 0.75f;

    [SerializeField]
    private bool isMove;
    [SerializeField]
    private bool dash;
    private bool canDash = true;
    /// <summary>
    /// A dash moves 5 units/s for 0.3 s, about 1.5 units, and the next one can start 0.25 s after
    /// it ends.
    /// </summary>
    private float dashingPower = 5f;
    private float dashingTime = 0.3f;
    private float dashingCooldown = 0.25f;
    [SerializeField]
    private bool grounded;
    [SerializeField]
    private bool attacked;
    [SerializeField]
    private bool speAttack;
    [SerializeField]
    private LayerMask groundLayer;
    [SerializeField]
    private SpriteRenderer sr;

    private bool isDashing;

    private bool isFlash;
    private bool isDead;
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        animator = gameObject.GetComponent<Animator>();
        sr = gameObject.GetComponent<SpriteRenderer>();
        barHp.maxValue = hp;
        barHp.value = hp;
        maxHp = hp;
        mpBar.maxValue = mp;
        mpBar.value = mp;
        maxMp = mp;
    }

    void Update()
    {
        if (hp <= 0)
        {
            hp = 0;
            // Death plays and the reload starts once, not again on each frame until it lands.
            if (!isDead)
            {
                isDead = true;
                animator.SetTrigger("Death");
                StartCoroutine(Gameover());
            }
        }
        if (hp > maxHp)
        {
            // e.g. picking up health at 90 gives 120, which this trims back to 100 on the next
            // Update.
            hp = maxHp;
        }
        healthText.text = hp.ToString();
        barHp.value = hp;

        timer += Time.deltaTime;
        if (mp <= 0)
        {
            mp = 0;
        }
        if (mp > maxMp)
        {
            mp = maxMp;
        }
        else if (mp < maxMp && timer >= delayAmount)
        {
            timer = 0;
            mp += 1;
        }
        mpText.text = mp.ToString();
        mpBar.value = mp;

        if (isDashing)
        {
            return;
        }

        CheckGround();

        // While hit-flashing the player keeps the knock-back and cannot run, jump, attack or dash.
        if (isFlash)
        {
            return;
        }

        Run();
        FlipSprite();

        Jump();

        // The animator receives attacked as it stood before this frame's input check.
        animator.SetBool("Attack", attacked);
        if (Input.GetKeyDown(KeyCode.Z) && Time.time > nextFireRate)
        {
            nextFireRate = Time.time + fireRate;
            // attacked stays true until nextFireRate passes; meanwhile Run stops horizontal motion
            // on the ground and Jump is blocked.
            attacked = true;
            Attack();
        }
        else if(Time.time > nextFireRate)
        {
            attacked = false;
        }

        animator.SetBool("SAttack", speAttack);
        // Needs 10 mana, the cooldown, a maximum mana above 40 and hp above 0; speAttack is true
        // only on the frame it fires.
        if (Input.GetKeyDown(KeyCode.X) && Time.time > nextSpeRate && mp >= 10 && maxMp > 40 && hp > 0)
        {
            mp -= 10;
            nextSpeRate = Time.time + speRate;
            speAttack = true;
            StartCoroutine(SpeAttack());
        }
        else
        {
            speAttack = false;
        }

        animator.SetBool("Dash", dash);
        if(Input.GetKeyDown(KeyCode.LeftShift) && canDash)
        {
            dash = true;
            StartCoroutine(Dash());
        }
        else
        {
            dash = false;
        }
    }

    void FixedUpdate()
    {
        if (isDashing)
        {
            return;
        }

        if (isFlash)
        {
            return;
        }
    }

    private void CheckGround()
    {
        animator.SetBool("Grounded", grounded);
        // Ground means a groundLayer collider within 0.34 units of the pivot; the animator got the
        // previous frame's value.
        grounded = Physics2D.OverlapCircle(transform.position, 0.34f, groundLayer);
    }

    private void Run()
    {
        animator.SetBool("Move", isMove);
        isMove = (Input.GetAxisRaw("Horizontal") == 0) ? false : true;
        if (attacked && grounded)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
        else
        {
            rb.velocity = new Vector2(Input.GetAxisRaw("Horizontal") * speed, rb.velocity.y);
        }
    }
    private void FlipSprite()
    {
        // Facing follows the sign of horizontal velocity; localScale.x is also read by Dash,
        // TakeDamage and SlashBlade for direction.
        if(Mathf.Abs(rb.velocity.x) > Mathf.Epsilon)
        {
            transform.localScale = new Vector2(Mathf.Sign(rb.velocity.x), 1);
        }
        else
        {
            // While standing still and attacking, the arrow keys can still turn the player.
            if (attacked)
            {
                if(Input.GetKey(KeyCode.RightArrow))
                {
                    transform.localScale = new Vector2(1, 1);
                }
                else if(Input.GetKey(KeyCode.LeftArrow))
                {
                    transform.localScale = new Vector2(-1, 1);
                }
            }
        }
    }

    private void Jump()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow) && !attacked && grounded)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
            SoundManeger.instance.SdJump();
        }
    }

    /// <summary>
    /// On the ground a hit pushes the player back at 2 units/s against its facing, with gravity and
    /// the collider off so no further triggers land; in the air the collider stays on. Flash
    /// restores both after 0.3 s.
    /// </summary>
    private void TakeDamage(int damage)
	{
        hp -= damage;
        SoundManeger.instance.SdGetHit();
        isFlash = true;
        if (!grounded)
        {
            GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            rb.velocity = new Vector2(transform.localScale.x * -2f, 0);
            rb.gravityScale = 0f;
            GetComponent<Collider2D>().enabled = false;
        }
        StartCoroutine(Flash());
    }

    IEnumerator Flash()
	{
		for (int i = 0; i < 3; i++)
		{
            sr.color = new Color(1f, 1f, 1f, 0.5f);
            yield return new WaitForSeconds(0.05f);
            sr.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.05f);
        }
        GetComponent<Collider2D>().enabled = true;
        rb.gravityScale = 1f;
        isFlash = false;
    }

    /// <summary>
    /// Reloads the active scene 0.75 s after death.
    /// </summary>
    IEnumerator Gameover()
	{
        yield return new WaitForSeconds(0.75f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Attack()
	{
        Instantiate(hitArea, new Vector3(transform.position.x, transform.position.y - 0.1f, transform.position.z), transform.rotation);
        SoundManeger.instance.SdNA();
    }

    /// <summary>
    /// The special area appears 0.2 s after the key press, 0.1 units above the pivot.
    /// </summary>
    IEnumerator SpeAttack()
	{
        yield return new WaitForSeconds(0.2f);
        Instantiate(speArea, new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z), transform.rotation);
        SoundManeger.instance.SdSA();
    }

    IEnumerator Dash()
	{
        canDash = false;
        isDashing = true;
        rb.gravityScale = 0f;
        // Horizontal velocity is facing × 5 with vertical zeroed and gravity off, so the dash runs
        // level.
        rb.velocity = new Vector2(transform.localScale.x * dashingPower, 0);
        SoundManeger.instance.SdDash();
        yield return new WaitForSeconds(dashingTime);
        // A hit on the ground keeps gravity off until Flash turns the collider back on.
        if (GetComponent<Collider2D>().enabled)
        {
            rb.gravityScale = 1f;
        }
        isDashing = false;
        yield return new WaitForSeconds(dashingCooldown);
        canDash = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Health is taken only below max; the +30 can overshoot and is clamped in Update.
        if (collision.gameObject.tag == "health" && hp < maxHp)
        {
            hp += 30;
            Destroy(collision.gameObject);
            SoundManeger.instance.SdItem();
        }
        // Damage per contact: EnemyEasy 10, Boss 5, BossAttack 25.
        if (collision.gameObject.tag == "EnemyEasy")
		{
            TakeDamage(10);
        }
        if(collision.gameObject.tag == "Boss")
		{
            TakeDamage(5);
        }
        if (collision.gameObject.tag == "BossAttack")
        {
            TakeDamage(25);
        }
    }
}
