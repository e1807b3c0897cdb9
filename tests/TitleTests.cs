/*
 * Checks the title scene: its buttons and panels, the background drift, loading a stage and
 * quitting the game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class TitleTests
{
    [Fact]
    public void TitleShowsPanelsDriftsLoadsStagesAndQuits()
    {
        Time.timeScale = 0;
        Load("Title");
        Assert.Equal(1, Time.timeScale);

        Do("click ShowStagePanel", "click HideTitlePanel");
        Assert.True(Get("StagePanel").activeSelf);
        Assert.Null(Get("TitlePanel"));
        Assert.Equal(new[] { "button", "button" }, Host.heard);

        // Records the title background's x each frame for 60 frames.
        var xs = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Do("1");
            xs.Add(Get("TitleBG").transform.position.x);
        }
        Assert.InRange(xs.Max(), 0.2f, 0.24f);
        // The drift peaks at about 0.2 to 0.24, then comes back to about 0 in the second half.
        Assert.InRange(xs.Skip(30).Min(), -0.04f, 0.05f);

        Do("click scene3");
        Assert.Equal("Scene3", SceneManager.GetActiveScene().name);
        Load("Title");
        Do("click doExitGame");
        Assert.True(Host.quit);
        // Host.quit is shared by all tests, so it is reset here.
        Host.quit = false;
    }
}
