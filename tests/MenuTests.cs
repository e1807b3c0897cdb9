/*
 * Checks pausing, the sound manager, and the title scene's dropdown and phone-number input, using
 * Play's commands and Host.heard.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void EscapePausesAndResumesTimeAndExitGoesToTitle()
    {
        Load("Scene0");
        var player = Get("Player").transform;
        Do("Escape");
        Assert.True(Get("PausePanel").activeSelf);
        float time = Time.time, x = player.position.x;
        Do("RightArrow 30");
        // While paused, both Time.time and the player's x stay the same, even with RightArrow held
        // for 30 frames.
        Assert.Equal(time, Time.time);
        Assert.Equal(x, player.position.x);

        Do("Escape");
        // GameObject.Find skips inactive objects, so null here means the panel was hidden.
        Assert.Null(Get("PausePanel"));
        Do("RightArrow 30");
        Assert.True(player.position.x > x + 0.9f);
        Assert.Equal(new[] { "button", "button" }, Host.heard);

        Do("Escape", "click doExitGame", "1");
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        // Leaving from the pause menu goes to Title and sets time back to normal speed.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EachSoundPlaysItsClip()
    {
        Load("Scene0");
        // Every SoundManeger method whose name starts with "Sd" is called by reflection.
        var sounds = typeof(SoundManeger).GetMethods().Where(m => m.Name.StartsWith("Sd")).ToList();
        sounds.ForEach(m => m.Invoke(SoundManeger.instance, null));
        Assert.Equal(11, sounds.Count);
        // Each clip name heard matches its method name with "Sd" removed, in the same order and
        // ignoring case.
        Assert.Equal(sounds.Select(m => m.Name.Substring(2).ToLower()), Host.heard.Select(h => h.ToLower()));
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrTheError()
    {
        Load("Title");
        var text = Get<TextMeshProUGUI>("DropdownText");
        Do("click OnButtonClick");
        // Without a selection, the button shows the error text.
        Assert.Equal("Error: Please make a selection", text.text);
        Do("pick 1 2", "click OnButtonClick");
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }

    [Fact]
    public void PhoneFieldFormatsDigitsAndRefusesTheRest()
    {
        Load("Title");
        Do("type 123a45-6789012");
        // The letter and the dash are refused, and only the first ten digits are kept, so the last
        // "12" is dropped.
        Assert.Equal("(123) 456-7890", Get<TextMeshProUGUI>("PhoneField").text);
    }
}
