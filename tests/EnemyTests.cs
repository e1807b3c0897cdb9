/*
 * Plays Scene0 through the Play helpers and checks how the enemies behave: the player's slash and
 * enemy bullets, the walking enemy's patrol and hits, the special attack's hit spacing, the flying
 * enemy's chase and shots, and the final boss. Tests that involve random choices seed Random first
 * so each run repeats. Sounds are checked through Host.heard, which Load clears. Deaths are
 * checked through GamePlay.instance.key and notKill, where only the boss's death leaves notKill
 * true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class EnemyTests
{
    /// <summary>
    /// Counts live objects with this name, so a duplicate spawn shows up as a count above one.
    /// </summary>
    private static int Count(string name) => Host.Objects.Count(o => o.name == name);

    /// <summary>
    /// Places a prefab copy exactly on another object, so its hit collides on the next frame
    /// without anything having to move.
    /// </summary>
    private static void Spawn(GameObject prefab, GameObject at) => Object.Instantiate(prefab, at.transform.position, default);

    [Fact]
    public void SlashesFollowFacingAndExpireAndEnemyBulletsVanishOnThePlayer()
    {
        Load("Scene0");
        var player = Get("Player");
        // Holding LeftArrow first turns the player to face left, so the slash from Z should appear
        // on the left side.
        Do("LeftArrow 2", "Z", "5");
        // The slash sits more than 0.4 to the left of the player, which shows it follows the
        // facing and is not centred on the player.
        Assert.True(Get("NA(Clone)").transform.position.x < player.transform.position.x - 0.4f);
        Do("10");
        Assert.Null(Get("NA(Clone)"));

        // Fires the flying enemy's own bullet prefab straight onto the player.
        Spawn(Get<AIEnemy>("AIEnemy").enemyBullet, player);
        Do("1");
        Assert.Null(Get("Bullet(Clone)"));
        // A fresh player has 100 hp, so one enemy bullet costs 25.
        Assert.Equal(75, player.GetComponent<PlayerControl>().hp);
    }

    [Fact]
    public void WalkingEnemyPatrolsTakesHitsAndDiesOnce()
    {
        Load("Scene0");
        var walker = Get("EnemyEasy");
        var xs = new List<float>();
        for (int i = 0; i < 240; i++)
        {
            Do("1");
            xs.Add(walker.transform.position.x);
        }
        // Over 240 frames the walker's x stays between about 2.45 and 4.05, which marks the two
        // ends of its patrol.
        Assert.InRange(xs.Min(), 2.45f, 2.5f);
        Assert.InRange(xs.Max(), 4f, 4.05f);

        var easy = walker.GetComponent<EnemyEasy>();
        var control = Get<PlayerControl>("Player");
        Spawn(control.hitArea, walker);
        Do("1");
        // A single normal slash leaves hitCount at 4, and that slash object is removed once it
        // hits.
        Assert.Equal(4, easy.hitCount);
        Assert.Null(Get("NA(Clone)"));
        Assert.Equal(0.05f, easy.speed);
        // While hit, the walker slows to 0.05 and is tinted with green 0.5.
        Assert.Equal(0.5f, walker.GetComponent<SpriteRenderer>().color.g);

        Spawn(control.speArea, walker);
        Do("20");
        // A destroyed Unity object compares as false, so this checks the walker is gone.
        Assert.False(walker);
        Assert.Equal(1, Count("Explosion(Clone)"));
        // Only one explosion and one enemyDie sound appear, so the death is handled once even
        // while the slash overlaps it for several frames.
        Assert.Equal(new[] { "enemyDie" }, Host.heard);
        Assert.False(GamePlay.instance.notKill);
    }

    [Fact]
    public void SpecialAttackHitsAtMostOncePerEightTenthsOfASecond()
    {
        Load("Scene0");
        var walker = Get("EnemyEasy");
        var easy = walker.GetComponent<EnemyEasy>();
        var slash = Get<PlayerControl>("Player").speArea;
        // 20 leaves room for two accepted hits of 5, so 20 → 15 → 10 shows which slashes counted.
        easy.hitCount = 20;
        Do("50");
        Spawn(slash, walker);
        Do("2");
        Spawn(slash, walker);
        Do("2");
        // The second slash lands 2 frames after the first and is ignored, so one hit of 5 gives
        // 15.
        Assert.Equal(15, easy.hitCount);
        Do("45");
        Spawn(slash, walker);
        Do("2");
        // This slash comes 49 frames after the first, past the wait, so it counts and takes
        // hitCount to 10.
        Assert.Equal(10, easy.hitCount);
    }

    [Fact]
    public void FlyingEnemyChasesInRangeShootsAndGivesOneKey()
    {
        Load("Scene0");
        Random.InitState(3);
        var flyer = Get("AIEnemy");
        // With the player far away, the flyer stays at its start x of 9.
        Do("30");
        Assert.Equal(9f, flyer.transform.position.x);

        Get("Player").transform.position = new Vector3(7.5f, 0.25f);
        Do("30");
        // A y rotation of 180 shows the flyer turned toward the player at x 7.5.
        Assert.Equal(180f, flyer.transform.eulerAngles.y);
        Assert.True(flyer.transform.position.x < 8.8f);
        Assert.True(flyer.transform.position.y < 0.9f);
        Do("600");
        Assert.Contains("bullet", Host.heard);

        var ai = flyer.GetComponent<AIEnemy>();
        ai.hitCount = 1;
        Spawn(Get<PlayerControl>("Player").hitArea, flyer);
        // The seeded flyer is left at 1 hit, so one slash kills it. It must give exactly one key
        // and count as a kill.
        Do("20");
        Assert.False(flyer);
        Assert.Equal(1, GamePlay.instance.key);
        Assert.False(GamePlay.instance.notKill);
    }

    [Fact]
    public void FinalBossChasesItsPointAttacksInRangeFollowsAndGivesKeyWithoutAKill()
    {
        Load("Scene0");
        Random.InitState(3);
        var boss = Get("FinalBoss");
        var target = Get("BossTarget").transform;
        Do("30");
        Assert.True(boss.transform.position.x < 24f);

        Get("Player").transform.position = new Vector3(23, 0.25f);
        var animator = boss.GetComponent<Animator>();
        // Advances at most 900 frames, stopping as soon as the boss's BossAttack flag is set.
        for (int i = 0; i < 900 && !animator.GetBool("BossAttack"); i++)
        {
            Do("1");
        }
        // The bullet appears only some frames after the attack starts, so the test waits 37 more
        // frames before looking for it.
        Do("37");
        Assert.True(Count("Bullet(Clone)") > 0);
        Assert.Contains("bossAttack", Host.heard);

        // Moving the target to the origin and then putting BossFollow on the boss shows that, one
        // frame later, the target is pulled back to near the boss, at x 20 to 24 and y 1 to 2.
        target.position = Vector3.zero;
        Get("BossFollow").transform.position = boss.transform.position;
        Do("1");
        Assert.InRange(target.position.x, 20f, 24f);
        Assert.InRange(target.position.y, 1f, 2f);

        boss.GetComponent<FinalBoss>().hitCount = 0;
        Do("20");
        Assert.False(boss);
        Assert.Equal(1, GamePlay.instance.key);
        // The boss gives a key like the flyer, but notKill stays true, so beating the boss does
        // not count against the good ending.
        Assert.True(GamePlay.instance.notKill);
    }
}
