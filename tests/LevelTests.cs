/*
 * Checks the level objects in the example scenes: the key and door, the exit's choice of ending
 * and its progress log, the camera follow, the parallax background, the moving platform and the
 * timed explosion. Each test places the player directly with MovePlayer and lets frames pass,
 * instead of walking there.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// The default y of 0.25 is the height the player rests at on the ground.
    /// </summary>
    private static void MovePlayer(float x, float y = 0.25f) => Get("Player").transform.position = new Vector3(x, y);

    [Fact]
    public void KeyOpensDoorOnceAndNoKeyOpensNothing()
    {
        Load("Scene0");
        var door = Get("Door").transform;
        MovePlayer(14);
        Do("2");
        // Without a key, the door stays at 0.5.
        Assert.Equal(0.5f, door.position.y);

        MovePlayer(12);
        Do("2");
        Assert.Equal(1, GamePlay.instance.key);
        Assert.Null(Get("Key"));
        // Picking up the key raises the count to 1, removes the Key object and updates KeyText.
        Assert.Equal("1", Get<Text>("KeyText").text);

        MovePlayer(14);
        Do("2");
        // The door opens to 1.1 and uses up the key, compared to 3 decimal places.
        Assert.Equal(1.1f, door.position.y, 3);
        Assert.Equal(0, GamePlay.instance.key);
        Assert.Equal(new[] { "item", "door" }, Host.heard);

        GamePlay.instance.GotKey(1);
        MovePlayer(6);
        Do("2");
        MovePlayer(14);
        Do("2");
        // A second key and a second visit leave both the key count and the door unchanged, so the
        // door opens only once.
        Assert.Equal(1, GamePlay.instance.key);
        Assert.Equal(1.1f, door.position.y, 3);
    }

    [Fact]
    public void ExitGoesToGoodEndOnlyWhenNothingWasKilledAndLogsProgress()
    {
        var log = new StringWriter();
        var console = System.Console.Out;
        // Console output is captured so the progress lines the exit prints can be compared.
        System.Console.SetOut(log);
        Load("Scene1");
        MovePlayer(30);
        Do("3");
        Assert.Equal("GoodEnd", SceneManager.GetActiveScene().name);
        // Carriage returns are removed so the check works with either line ending.
        Assert.Equal("0%\n100%\n", log.ToString().Replace("\r", ""));

        Load("Scene1");
        // Recording one kill before reaching the exit sends the player to Scene2 instead of
        // GoodEnd.
        GamePlay.instance.KillCheck();
        MovePlayer(30);
        Do("3");
        System.Console.SetOut(console);
        Assert.Equal("Scene2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CameraFollowsSmoothlyWithAnchorShiftedNearTheEnds()
    {
        Load("Scene0");
        var cam = Get("MainCam").transform;
        // Half the view width for a half height of 2.5 at 16:9, about 4.44.
        float halfWidth = 2.5f * 16f / 9f;
        MovePlayer(6);
        Do("1");
        // After one frame the camera is only part of the way to 6, which shows it moves smoothly
        // and does not jump.
        Assert.InRange(cam.position.x, 0.1f, 5.9f);
        Do("120");
        Assert.Equal(6f, cam.position.x, 1);
        // The y target is 0.25 + 0.5 = 0.75, checked to one decimal place.
        Assert.Equal(0.25f - (0.4f - 0.5f) * 5f, cam.position.y, 1);

        MovePlayer(31);
        Do("120");
        // Near the right end the anchor shifts by 0.3 of the view width, about 2.67, so the camera
        // settles near 28.33 and not at 31.
        Assert.Equal(31 - 0.3f * 2 * halfWidth, cam.position.x, 1);
        MovePlayer(-3);
        Do("120");
        Assert.Equal(-3 + 0.3f * 2 * halfWidth, cam.position.x, 1);
    }

    [Fact]
    public void BackgroundMovesAtItsFractionOfTheCameraAndTiles()
    {
        Load("Scene0");
        // The camera's follow is turned off so the test can set the camera position directly.
        Get<MainCam>("MainCam").enabled = false;
        var cam = Get("MainCam").transform;
        var background = Get("ParallaxBG").transform;
        cam.position = new Vector3(10, 1, -10);
        Do("1");
        // A camera at x 10 puts the background at 5, half the camera's travel.
        Assert.Equal(5f, background.position.x, 3);
        cam.position = new Vector3(50, 1, -10);
        Do("2");
        // At camera x 50, half would be 25. The expected 45 shows the background has jumped
        // forward by tiling.
        Assert.Equal(45f, background.position.x, 3);
    }

    [Fact]
    public void PlatformLoopsItsWaypointsAndCarriesThePlayer()
    {
        Load("Scene0");
        var platform = Get("MovingPF").transform;
        var player = Get("Player").transform;
        // This spot is on the platform, so within 30 frames the player becomes its child.
        MovePlayer(16.1f, 0.8f);
        Do("30");
        Assert.Equal(platform, player.parent);
        float offset = player.position.x - platform.position.x;
        var xs = Enumerable.Range(0, 150).Select(_ =>
        {
            Do("1");
            // Every frame the player's offset from the platform stays the same, so the platform
            // carries the player.
            Assert.Equal(offset, player.position.x - platform.position.x, 3);
            return platform.position.x;
        }).ToList();
        Assert.InRange(xs.Max(), 18.9f, 19f);
        // The platform peaks just under 19 and ends below 18, so it has turned back toward its
        // first waypoint.
        Assert.True(xs.Last() < 18f);
    }

    [Fact]
    public void ExplosionIsClearedAfterItsDelay()
    {
        Load("Scene0");
        Object.Instantiate(Get<EnemyEasy>("EnemyEasy").explode, Vector3.zero, default);
        Do("14");
        // The explosion is still there after 14 frames and gone 3 frames later.
        Assert.NotNull(Get("Explosion(Clone)"));
        Do("3");
        Assert.Null(Get("Explosion(Clone)"));
    }
}
