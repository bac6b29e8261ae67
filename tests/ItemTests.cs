/*
 * Drives whole scenes through Scene and Host.Run and checks, by object name, what the level's
 * scripts left behind. It covers item pickups and counters, hints fading in and out, a door and a
 * barrier that need items, a lever, mirror swaps between two players, the pause menu, the music
 * fade and the ending scene. Static state that a test changes (ShowTutorialOnce,
 * AudioListener.volume) is put back so that later tests start the same way.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ItemTests
{
    static float Alpha(string name) => Get<TMP_Text>(name).color.a;
    /// <summary>
    /// Gives null for a disabled text, so Assert.Null below tells a hidden counter apart from one
    /// that shows an empty string.
    /// </summary>
    static string Text(string name) => Get<TMP_Text>(name).enabled ? Get<TMP_Text>(name).text : null;

    [Fact]
    public void ItemsArePickedUpOncePerStayAndCounted()
    {
        Scene("EnemyTest", "75 Vertical=1", "25");
        Assert.Equal("Нажмите Е", Text("Hint Text"));
        Assert.Equal(1, Alpha("Hint Text"));
        // The second E press must not pick up again: Count("Pull") stays at 1 after both presses.
        Host.Run("1 E", "30", "1 E");
        Assert.Equal(0, Alpha("Hint Text"));
        Assert.False(Active("Key"));
        Assert.Equal("1", Text("Key Count"));
        Assert.True(Get<Image>("Key Icon").enabled);
        Assert.Contains("played take", Shown("Player"));
        Assert.Equal(1, Count("Pull"));
        Host.Run("100 Vertical=1", "25");
        Assert.Equal(1, Alpha("Hint Text"));
        Host.Run("50 Vertical=1", "25");
        Assert.Equal(0, Alpha("Hint Text"));
        Host.Run("17 Vertical=1", "1 E", "83 Vertical=1", "1 E");
        Assert.Equal("1", Text("Amulet Count"));
        Assert.Equal("1", Text("Candle Count"));
        Assert.False(Active("Amulet") || Active("Candle"));
    }

    [Fact]
    public void DoorAndBarrierWantTheirItemsAndTheLeverDropsTheTissue()
    {
        Scene("EnemyTest", "117 Vertical=1", "1 E", "24");
        Assert.Equal("Требуется ключ", Text("Hint Text"));
        Assert.Equal(1, Alpha("Hint Text"));
        Host.Run("25");
        Assert.Equal(0, Alpha("Hint Text"));
        Host.Run("100");
        Assert.Equal(0, Get<CanvasGroup>("Door Helper").alpha);
        Host.Run("50");
        // The helper is still at 0 a hundred runs after the hint faded and only starting to show
        // fifty runs later, so a range is checked here rather than an exact value.
        Assert.InRange(Get<CanvasGroup>("Door Helper").alpha, 0.05f, 0.15f);
        Host.Run("34 Vertical=-1", "1 E", "34 Vertical=1", "1 E", "40");
        Assert.EndsWith("animator Open=set", Shown("Door").Trim());
        Assert.Equal(0, Get<CanvasGroup>("Door Helper").alpha);
        // The key is spent at the door: its counter text is disabled, not merely emptied, and its
        // icon is switched off.
        Assert.Null(Text("Key Count"));
        Assert.False(Get<Image>("Key Icon").enabled);
        Host.Run("58 Vertical=1", "1 E", "49");
        Assert.Contains("Open=set", Shown("Lever"));
        Assert.False(Get<BoxCollider>("Lever").enabled);
        // Compared to two decimal places, since positions worked out with floats are not exact.
        Assert.Equal(-0.5f, GameObject.Find("Tissue").transform.position.y, 2);
        Host.Run("51");
        Assert.Null(GameObject.Find("Tissue"));
        Host.Run("117 Vertical=1", "1 E", "25");
        Assert.Equal("Требуется амулет", Text("Hint Text"));
        Host.Run("50 Vertical=-1", "1 E", "50 Vertical=1", "1 E");
        Assert.False(Active("Barrier Candles") || Active("Barrier Effect"));
        Assert.EndsWith("(0.00, 1.00, 18.00):", Shown("Barrier").Trim());
        Assert.Null(Text("Amulet Count"));
    }

    [Fact]
    public void MirrorsSwapThePlayersAndTheLastLoadsTheEnding()
    {
        Scene("EnemyTest", "367 Vertical=1", "1 E", "24");
        Assert.Equal("Требуется свеча", Text("Hint Text"));
        Host.Run("50 Vertical=-1", "1 E", "50 Vertical=1", "1 E");
        Assert.True(Logged("Телепорт"));
        Assert.False(Active("Player"));
        Assert.True(Active("Secret Player"));
        Assert.Null(Text("Candle Count"));
        Host.Run("35 Horizontal=-1", "1 E");
        Assert.True(Active("Player"));
        Assert.False(Active("Secret Player"));
        Host.Run("1", "1 E");
        Assert.Equal(2, Count("Телепорт"));
        Host.Run("35 Horizontal=1", "55 Vertical=1", "1 E", "49");
        Assert.Equal(1, Get<Image>("Black Panel").color.a);
        Assert.Equal(0, Get<AudioSource>("Music").volume);
        // The scene is still EnemyTest after 99 more runs and becomes Cemetry on the next one,
        // which pins the load to an exact moment.
        Host.Run("99");
        Assert.Equal("EnemyTest", Engine.scene);
        Host.Run("1");
        Assert.Equal("Cemetry", Engine.scene);
    }

    [Fact]
    public void FirstHintFadesInOnceAndOutAtTheEnd()
    {
        // ShowTutorialOnce is static and outlives a scene, so the test sets it first and restores
        // it at the end for the other tests.
        FirstTutorial.ShowTutorialOnce = true;
        Scene("EnemyTest", "150");
        var ghost = Get<CanvasGroup>("Ghost Helper");
        Assert.Equal(0, ghost.alpha);
        Assert.Equal(0, Get<CanvasGroup>("Frame Helper").alpha);
        Host.Run("100");
        Assert.Equal(0.2f, ghost.alpha, 2);
        Host.Run("34 Vertical=1", "40");
        Assert.Equal(0, ghost.alpha);
        Host.Run("34 Vertical=-1", "300");
        Assert.Equal(0, ghost.alpha);
        Assert.True(FirstTutorial.ShowTutorialOnce);
        // The flag stays true through the first scene and is false after a 410-run scene, so the
        // third scene shows no ghost hint.
        Scene("EnemyTest", "410");
        Assert.Equal(0.52f, Get<CanvasGroup>("Frame Helper").alpha, 2);
        Assert.False(FirstTutorial.ShowTutorialOnce);
        Scene("EnemyTest", "500");
        Assert.Equal(0, Get<CanvasGroup>("Ghost Helper").alpha);
        FirstTutorial.ShowTutorialOnce = true;
    }

    [Fact]
    public void EscapePausesTheLevelAndItsMenuLeadsOnward()
    {
        Scene("EnemyTest", "1");
        Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
        Assert.False(Active("Pause"));
        Host.Run("1 Escape", "10 Vertical=1");
        Assert.True(Active("Pause Main"));
        Assert.True(Time.timeScale == 0 && Cursor.lockState == CursorLockMode.None && Cursor.visible);
        // With timeScale at 0, the ten forward runs leave the player at z 0.
        Assert.Equal(0, GameObject.Find("Player").transform.position.z);
        Host.Run("1 Escape");
        Assert.False(Active("Pause"));
        Assert.Equal(1, Time.timeScale);
        Host.Run("1", "1 Escape", "1 click=Resume");
        Assert.False(Active("Pause"));
        Host.Run("1 Escape", "1 click=Options");
        Assert.True(Active("Pause Options") && Active("Volume Slider"));
        Assert.False(Active("Pause Main"));
        Host.Run("1");
        Assert.Equal("1", Get<TMP_InputField>("Volume Field").text);
        Host.Run("1 set=Volume_Slider:0.3");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal("0.3", Get<TMP_InputField>("Volume Field").text);
        // AudioListener.volume is static, so it is put back for later tests.
        AudioListener.volume = 1;
        Host.Run("1 click=Options_Back");
        Assert.True(Active("Pause Main"));
        Host.Run("1 click=Main_Menu");
        Assert.Equal("MainMenu", Engine.scene);
        // Leaving through the menu sets timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MusicFadesInAndTheMaskDrawsLate()
    {
        Scene("EnemyTest", "50");
        // Half volume after 50 runs and full volume after 100, where it stays.
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume, 2);
        Host.Run("50");
        Assert.Equal(1, Get<AudioSource>("Music").volume);
        // The level set this value; a new Material here starts at 2000.
        Assert.Equal(3002, Get<MeshRenderer>("Mask").material.renderQueue);
    }

    [Fact]
    public void EndingFadesShowsTheGateAndReturnsToTheMenu()
    {
        Scene("Cemetry", "52 Vertical=1", "99");
        Assert.Equal(1, Get<Image>("Black Plane").color.a);
        Assert.Equal(0, Get<AudioSource>("Music").volume);
        Assert.False(Active("Player"));
        Assert.True(Active("Ending Camera"));
        Host.Run("200");
        Assert.Equal(0, Get<Image>("Black Plane").color.a);
        // The gate is not yet open 200 runs after the fade from black ends, and is open 100 runs
        // later.
        Assert.DoesNotContain("Open", Shown("Gate"));
        Host.Run("100");
        Assert.Contains("Open=set", Shown("Gate"));
        Assert.Equal(0, Get<Image>("Black Plane").color.a);
        Host.Run("100");
        Assert.Equal(1, Get<Image>("Black Plane").color.a);
        // The menu loads on exactly the 199th run after the plane turns black again.
        Host.Run("198");
        Assert.Equal("Cemetry", Engine.scene);
        Host.Run("1");
        Assert.Equal("MainMenu", Engine.scene);
    }
}
