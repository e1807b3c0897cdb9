/*
 * Drives the player in Scene0: running, facing, jumping, the dash cooldown, mana for attacks,
 * damage with knockback, healing and death.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PlayerTests
{
    [Fact]
    public void PlayerRunsFlipsJumpsWhenGroundedAndDashesWithCooldown()
    {
        Load("Scene0");
        var player = Get("Player").transform;
        Do("LeftArrow 30");
        // Thirty frames of LeftArrow move the player about 1 to the left, and the x scale of -1
        // shows the sprite is flipped.
        Assert.InRange(player.position.x, -1.05f, -0.95f);
        Assert.Equal(-1, player.localScale.x);

        Do("UpArrow", "10");
        Assert.True(player.position.y > 0.6f);
        // Pressing jump again in midair does nothing, since only one "jump" sound is heard.
        Do("UpArrow", "60");
        Assert.Equal(0.25f, player.position.y, 2);
        Assert.Equal(new[] { "jump" }, Host.heard);

        float x = player.position.x;
        Do("LeftShift", "30");
        // One dash covers about 1.5 to 1.7.
        Assert.InRange(player.position.x, x - 1.7f, x - 1.5f);
        Do("LeftShift", "10", "LeftShift", "30");
        // The second dash press comes only 10 frames after the first and is refused. The third
        // press, after the cooldown, is accepted.
        Assert.Equal(new[] { "jump", "dash", "dash" }, Host.heard);
        Assert.InRange(player.position.x, x - 3.4f, x - 3f);
    }

    [Fact]
    public void SlashAndSpecialAttackSpendManaThatComesBack()
    {
        Load("Scene0");
        var control = Get<PlayerControl>("Player");
        Do("Z", "Z");
        // Two quick Z presses make only one slash.
        Assert.Single(Host.Objects, o => o.name == "NA(Clone)");

        Do("X");
        Assert.Equal(40, control.mp);
        Assert.Null(Get("SA(Clone)"));
        // Mana is taken as soon as X is pressed, but the special attack object appears 13 frames
        // later.
        Do("13");
        Assert.NotNull(Get("SA(Clone)"));
        Assert.Equal(new[] { "na", "sa" }, Host.heard);

        int mp = control.mp;
        Do("47");
        Assert.Equal(mp + 1, control.mp);
        Assert.Equal((mp + 1).ToString(), Get<Text>("MpText").text);
        // After 47 frames mana has gone up by exactly 1, and MpText and MpBar both show the new
        // value.
        Assert.Equal(mp + 1, Get<Slider>("MpBar").value);
    }

    [Fact]
    public void SpecialAttackRefusedBelowTenManaOrWithMaximumOfForty()
    {
        Load("Scene0");
        var control = Get<PlayerControl>("Player");
        control.mp = 9;
        Do("X", "20");
        Assert.Null(Get("SA(Clone)"));

        SceneManager.LoadScene("Scene0");
        // Reloading creates a new PlayerControl, so it has to be fetched again.
        Host.Hold(1);
        control = Get<PlayerControl>("Player");
        control.mp = 40;
        Do("X", "20");
        Assert.Equal(40, control.mp);
        Assert.Null(Get("SA(Clone)"));
    }

    [Fact]
    public void EnemyHurtsAndKnocksBackPickupHealsToMaxAndDeathReloads()
    {
        Load("Scene0");
        var player = Get("Player");
        var control = player.GetComponent<PlayerControl>();
        Get("EnemyEasy").transform.position = new Vector3(0.3f, 0.25f);
        Do("1");
        // Touching the enemy costs 10 hp and makes the sprite half transparent.
        Assert.Equal(90, control.hp);
        Assert.Equal(0.5f, player.GetComponent<SpriteRenderer>().color.a);
        Do("30");
        Assert.True(player.transform.position.x < -0.4f);
        // After 30 frames the player has been knocked back left of -0.4 and is fully opaque again.
        Assert.Equal(1f, player.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(new[] { "getHit" }, Host.heard);

        Get("Health").transform.position = player.transform.position;
        Do("2");
        // The pickup fills hp back to the maximum of 100 and is removed.
        Assert.Equal(100, control.hp);
        Assert.Null(Get("Health"));
        Assert.Equal("100", Get<Text>("HpText").text);

        control.hp = 0;
        Do("1");
        Assert.True(player.GetComponent<Animator>().GetBool("Death"));
        Do("44");
        Assert.True(player);
        Do("4");
        Assert.False(player);
        // The player survives 44 frames after death and is gone 4 frames later. The new Player has
        // full hp, which shows the scene was reloaded.
        Assert.Equal(100, Get<PlayerControl>("Player").hp);
    }
}
