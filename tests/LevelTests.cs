/*
 * Drives the EnemyTest scene through the host with scripted input and checks player movement,
 * camera turning, the enemy's chase, slashes and health. It reads positions, component values, the
 * show printout and the caught log. Each Host.Run string reads as a frame count followed by the
 * inputs held for those frames. A test's steps build on the state earlier steps leave, so each
 * asserted number depends on every frame before it.
 */
using System.Linq;
using CameraController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Measures the whole offset rather than each axis, so every coordinate together must fall
    /// within the limit; the chase and crouch checks pass a looser 0.05.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b, float within = 0.02f) => (a - b).magnitude < within;

    [Fact]
    public void PlayerWalksSprintsJumpsAndCrouches()
    {
        Scene("EnemyTest", "50 Vertical=1");
        var player = GameObject.Find("Player").transform;
        var controller = Get<CharacterController>("Player");
        Assert.Equal(7, GameObject.Find("Body").layer);
        Assert.True(Near(new Vector3(0, 1, 3), player.position), $"{player.position}");
        Assert.Contains("Speed=3", Shown("Body"));
        Host.Run("25 Vertical=1 LeftShift");
        // Sprinting covers the same 3 units in 25 frames that walking covered in 50, twice the
        // rate.
        Assert.True(Near(new Vector3(0, 1, 6), player.position), $"{player.position}");
        Host.Run("50");
        Assert.Contains("Speed=0", Shown("Body"));
        Host.Run("10 Jump");
        Assert.True(player.position.y > 1.5f);
        Host.Run("40");
        // The third argument counts decimal places, so landing must bring the height back to 1 to
        // three places.
        Assert.Equal(1, player.position.y, 3);
        Host.Run("20 Crouch");
        Assert.Equal(1, controller.height);
        Assert.Equal(0.5f, player.position.y, 3);
        Host.Run("2");
        Assert.Equal(2, controller.height);
        Assert.Equal(1, player.position.y, 3);
        Host.Run("117 Vertical=1 Crouch", "1");
        // Going from z=6 to 13 covers 7 units over the 117 held frames, close to the walking rate
        // of 3 per 50.
        Assert.True(Near(new Vector3(0, 0.5f, 13), player.position, 0.05f), $"{player.position}");
        // Height is still 1 one frame after Crouch is released here, unlike the two frames that
        // restored it above; full height is expected only after the next 50 frames.
        Assert.Equal(1, controller.height);
        Host.Run("50 Horizontal=1");
        Assert.Equal(2, controller.height);
        // The Body is what turns to face +x after moving along Horizontal.
        Assert.True(Near(Vector3.right, GameObject.Find("Body").transform.forward, 0.05f));
    }

    [Fact]
    public void MouseTurnsTheCameraPivotThatFollowsThePlayer()
    {
        Scene("EnemyTest", "20 Mouse_X=10", "20");
        var pivot = GameObject.Find("Camera Pivot").transform;
        // 20 frames of 10 give 200 units of Mouse X and 40 degrees of yaw, 0.2 degrees per unit;
        // the idle frames check that the turn holds.
        Assert.Equal(40, pivot.rotation.eulerAngles.y, 1);
        Host.Run("20 Mouse_Y=5");
        Assert.True(Near(Vector3.up, pivot.forward));
        Host.Run("40 Mouse_Y=-5");
        // Forty frames of opposite pitch must take the pivot from straight up to straight down.
        Assert.True(Near(-Vector3.up, pivot.forward));
        Host.Run("50 Vertical=1");
        var player = GameObject.Find("Player").transform.position;
        // 0.4132 and 0.5868 add to 1, so this is 3 units along the 40-degree yaw the mouse left,
        // with forward movement following the pivot rather than world +z.
        Assert.True(Near(new Vector3(3 * Mathf.Sqrt(0.4132f), 1, 3 * Mathf.Sqrt(0.5868f)), player), $"{player}");
        Assert.True(Near(player, pivot.position));
    }

    [Fact]
    public void MoveCameraTurnsAHandedCameraAndGivesItsYaw()
    {
        Scene("EnemyTest", "1");
        var camera = Get<Camera>("Main Camera");
        var move = new MoveCamera();
        move.setCameraPlayer(camera);
        // No frames run between these Move calls, so the axes are written into the input table
        // directly and cleared afterwards.
        Input.axes["Mouse X"] = 100;
        Input.axes["Mouse Y"] = 60;
        move.Move();
        move.Move();
        Input.axes.Clear();
        Assert.Equal(40, move.getOnlyHorizontal().eulerAngles.y, 1);
        Assert.Equal(40, move.GetRotationX().eulerAngles.y, 1);
        Assert.True(Near(Vector3.up, camera.transform.forward));
        Assert.Same(camera, move.GetPlayerCamera());
    }

    [Fact]
    public void EnemyWakesAtTheGateChasesAndStopsOnContact()
    {
        Scene("EnemyTest", "30 Horizontal=-1");
        // Active goes through GameObject.Find, which skips inactive objects, so the enemy only
        // counts once it has been switched on.
        Assert.False(Active("Enemy"));
        Host.Run("10 Horizontal=-1");
        var enemy = GameObject.Find("Enemy").transform;
        Host.Run("40 Horizontal=-1", "10");
        Assert.True(enemy.position.x > -9.9f);
        Assert.True(Near(Vector3.right, enemy.forward));
        Assert.True(Near(new Vector3(enemy.position.x, 3, 0), GameObject.Find("Enemy Canvas").transform.position));
        Assert.Contains("Speed=2", Shown("Enemy"));
        Host.Run("100");
        Assert.True(Logged("Col"));
        Host.Run("25 Horizontal=1");
        while (!Logged("out")) Host.Run("1");
        Assert.True(Near(new Vector3(-4.8f, 1, 0), enemy.position, 0.05f));
        Host.Run("8");
        // The enemy holds still for at least 8 frames after contact and moves on within 20 more.
        Assert.True(Near(new Vector3(-4.8f, 1, 0), enemy.position, 0.05f));
        Host.Run("20");
        Assert.True(enemy.position.x > -4.5f);
    }

    [Fact]
    public void SlashesHitEnemiesInTheZoneAndSkipTheDead()
    {
        Scene("EnemyTest", "50 Horizontal=-1");
        var first = GameObject.Find("Enemy");
        // The clone's name is Enemy(Clone), so later Find("Enemy") calls return only the first
        // enemy.
        var second = Object.Instantiate(first, new Vector3(-10, 1, 20), Quaternion.identity);
        var zone = new Vector3(-4.3f, 1, 0);
        first.transform.position = zone;
        second.transform.position = zone;
        Host.Run("1");
        second.transform.position = new Vector3(-10, 1, 20);
        Host.Run("1", "1 Mouse0");
        Assert.Equal(50, Get<Slider>("Enemy HP").value);
        var body = first.GetComponent<Rigidbody>();
        bool reversed = false;
        // Waits up to 20 frames for the knockback, which starts along -x, to turn toward +x.
        for (int frame = 0; frame < 20 && !reversed; frame++)
        {
            Host.Run("1");
            reversed = Vector3.Dot(body.velocity, Vector3.left) < 0;
        }
        Host.Run("1 Mouse0");
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.True(first.transform.position.x < -12);
        Assert.Contains("particles played 1", Shown("Attack Zone"));
        first.transform.position = zone;
        Host.Run("10", "1 Mouse0");
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Null(GameObject.Find("Enemy Canvas"));
        second.transform.position = zone;
        Host.Run("30", "1 Mouse0");
        // Four slashes in all; the log must hold exactly three lines reading aA.
        Assert.Equal(3, Count("aA"));
    }

    [Fact]
    public void TouchingTheEnemyCostsHealthThatComesBackOrEndsTheGame()
    {
        Scene("EnemyTest", "80 Horizontal=-1", "120");
        Assert.Equal("66", Get<TMPro.TMP_Text>("HP Text").text);
        Host.Run("150 Horizontal=1");
        var hp = Get<Slider>("HP Slider").value;
        Host.Run("100 Horizontal=1");
        // Away from the enemy, 100 frames give back 2 health.
        Assert.Equal(hp + 2, Get<Slider>("HP Slider").value);
        // Loading again starts fresh; this script adds a second contact that leaves health at 32.
        Scene("EnemyTest", "80 Horizontal=-1", "120", "25 Horizontal=1", "10 Horizontal=-1", "15");
        Assert.Equal(32, Get<Slider>("HP Slider").value);
        Host.Run("50");
        Assert.Equal("0", Get<TMPro.TMP_Text>("HP Text").text);
        Assert.Equal(-4.8f, GameObject.Find("Enemy").transform.position.x, 2);
        Assert.False(Get<CharacterController>("Player").enabled);
        Host.Run("50");
        Assert.Equal(1, Get<Image>("Black Panel").color.a);
        Assert.Equal(0, Get<AudioSource>("Music").volume);
        var player = GameObject.Find("Player");
        Host.Run("100");
        // Unity's overloaded == reports the destroyed player as null, while a fresh Find returns a
        // slider reading 100.
        Assert.True(player == null && Get<Slider>("HP Slider").value == 100);
    }
}
