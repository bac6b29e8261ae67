/*
 * Drives the MainMenu scene through the host and checks the light buttons, the panels, the start
 * sequence, the quit, link and volume controls, and the figure that crosses the background. Script
 * lines give frame counts together with a pointer position, a click on a named object or a value
 * set on a field. Most tests first run about 110 frames because the controls ignore input until
 * the intro has ended. Results are read from components, the engine's scene and quit state, and
 * the caught log.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainMenuTests
{
    [Fact]
    public void LightButtonsAnswerThePointerOnceTheIntroEnds()
    {
        Scene("MainMenu");
        var start = Get<MainMenuLightButton>("Start");
        var startLight = Get<Light>("Start Light");
        int presses = 0;
        start.OnPressButton.AddListener(() => presses++);
        // A press during the first frame leaves the light white because the intro is still
        // running.
        Host.Run("1 mouse=Start Mouse0");
        Assert.Equal(Color.white, startLight.color);
        Host.Run("110", "1 mouse=Start");
        Assert.Equal(start.colorEnter, startLight.color);
        Host.Run("1 mouse=Start Mouse0");
        Assert.Equal(start.colorPress, startLight.color);
        Host.Run("1", "1 Mouse0", "1 mouse=Options");
        Assert.Equal(1, presses);
        Assert.Equal(Color.white, startLight.color);
        Assert.Equal(start.colorEnter, Get<Light>("Options Light").color);
        Host.Run("1 mouse=Start Mouse0");
        Assert.Equal(2, presses);
        // Moving the pointer to an empty spot and back still lets the next press count.
        Host.Run("1 mouse=100,100", "1 mouse=Start Mouse0");
        Assert.Equal(3, presses);
    }

    [Fact]
    public void WindowsShowOnePanelAtATime()
    {
        // A click within the first 50 frames does not open About; once 60 more frames have run, it
        // does.
        Scene("MainMenu", "50 click=About");
        Assert.True(Active("Main Panel"));
        Host.Run("60", "1 click=About");
        Assert.True(Active("About Panel"));
        Assert.False(Active("Main Panel"));
        Host.Run("1 click=Next_Page");
        Assert.True(Active("About Page 2"));
        Assert.False(Active("About Page 1"));
        Host.Run("1 click=Previous_Page");
        Assert.True(Active("About Page 1"));
        Assert.False(Active("About Page 2"));
        Host.Run("1 click=About_Back", "1 mouse=Options Mouse0");
        Assert.True(Active("Options Panel"));
        Assert.False(Active("Main Panel") || Active("About Panel"));
        Host.Run("1 click=Options_Back");
        Assert.True(Active("Main Panel"));
        Assert.False(Active("Options Panel"));
        // Any exception raised while panels were switched would show up in the caught log.
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    [Fact]
    public void StartPlaysTheTimelineFadesTheMusicAndLoadsTheLevel()
    {
        Scene("MainMenu", "160");
        Assert.Equal("MainMenu", Engine.scene);
        Host.Run("1 mouse=Start Mouse0", "49");
        Assert.Equal(0.8f, Get<AudioSource>("Music").volume, 2);
        int bullets = Engine.Objects.Count(o => o.name == "Bullet(Clone)");
        Host.Run("99");
        // No new bullets appear in the next 99 frames, so the figure has stopped firing once the
        // start sequence runs.
        Assert.Equal(bullets, Engine.Objects.Count(o => o.name == "Bullet(Clone)"));
        // 149 frames after the press, the timeline reads 2.98, which fits 0.02 per frame; one more
        // frame loads the level.
        Assert.Equal(2.98, Get<PlayableDirector>("Start Timeline").time, 2);
        Host.Run("1");
        Assert.Equal("EnemyTest", Engine.scene);
    }

    [Fact]
    public void ExitAndQuitEndTheGameAndLevelOnlyLogs()
    {
        Scene("MainMenu", "110", "1 click=Level", "1 mouse=Level_Button");
        // The Level click only writes log lines and leaves the game running.
        Assert.True(Logged("load") && Logged("Looking"));
        Assert.False(Engine.quit);
        Host.Run("1 click=Quit");
        Assert.True(Engine.quit);
        Scene("MainMenu", "110", "1 mouse=Exit Mouse0");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SiteOpensOnlyARealAddress()
    {
        Scene("MainMenu", "110", "1 click=About", "1 click=Site");
        Assert.True(Logged("OpenURL https://example.com/ghost-game"));
        // Neither an address without a scheme nor an empty string may be opened; each is set on
        // the menu's component after a fresh load.
        foreach (var url in new[] { "ya.ru", "" })
        {
            Scene("MainMenu", "110", "1 click=About");
            Get<MainMenuOpenURL>("Menu Windows").url = url;
            Host.Run("1 click=Site");
            Assert.DoesNotContain("OpenURL", Log.ToString());
        }
    }

    [Fact]
    public void VolumeSliderAndFieldKeepInStep()
    {
        // Set before the load so that the slider and field start from it, and reset at the end
        // because the listener volume is global and would otherwise carry into the next test.
        AudioListener.volume = 0.8f;
        Scene("MainMenu", "110", "1 mouse=Options Mouse0", "1");
        var slider = Get<Slider>("Volume Slider");
        var field = Get<TMP_InputField>("Volume Field");
        Assert.Equal(0.8f, slider.value);
        Assert.Equal("0.8", field.text);
        Host.Run("1 set=Volume_Slider:0.456");
        Assert.Equal(0.456f, AudioListener.volume);
        // The field shows two decimals, so 0.456 reads as 0.46 while the listener keeps the exact
        // value.
        Assert.Equal("0.46", field.text);
        Host.Run("1 set=Volume_Field:0.25");
        Assert.Equal(0.25f, slider.value);
        Assert.Equal(0.25f, AudioListener.volume);
        Host.Run("1 set=Volume_Field:loud");
        // Text that is not a number is replaced by the last good value, and the volume stays as it
        // was.
        Assert.Equal("0.25", field.text);
        Assert.Equal(0.25f, AudioListener.volume);
        AudioListener.volume = 1;
    }

    [Fact]
    public void FigureSpawnsJustOutsideTheViewCrossesItAndFiresAtLights()
    {
        Scene("MainMenu");
        var figure = GameObject.Find("Fake Player").transform;
        var last = figure.position;
        int spawns = 0, bullets = 0;
        bool shooting = false;
        for (int frame = 0; frame < 1500; frame++)
        {
            Host.Run("1");
            // last is updated before the bullet check, so aim is measured from where the figure
            // stands this frame.
            var step = figure.position - last;
            last = figure.position;
            shooting |= Shown("Fake Player").Contains("Shoot=True");
            var clones = Engine.Objects.Where(o => o.name == "Bullet(Clone)").ToList();
            if (clones.Count > bullets)
            {
                bullets = clones.Count;
                var velocity = clones.Last().GetComponent<Rigidbody2D>().velocity;
                // Each new bullet must fly at speed 50 from the figure toward a point at height 1
                // with x of -3, 0 or 3.
                Assert.Contains(new[] { -3f, 0f, 3f }, x => Vector2.Distance(velocity, (Vector2)(new Vector3(x, 1, 0) - last).normalized * 50) < 0.1f);
            }
            // A normal step moves 0.2; any other step counts as a jump to a new spawn point, which
            // must lie in the x band and one of the two y bands below.
            if (Math.Abs(step.magnitude - 0.2f) < 1e-3f) continue;
            spawns++;
            Assert.InRange(Math.Abs(last.x), 8.89f, 17.78f);
            Assert.True(last.y < -4 && last.y > -9 || last.y > 6 && last.y < 11, $"spawned at {last}");
        }
        // Over 1500 frames there must be at least four spawns, two bullets and one frame showing
        // Shoot=True.
        Assert.True(spawns > 3 && bullets > 1 && shooting);
    }
}
