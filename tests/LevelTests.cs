using System.Linq;
using CameraController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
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
        Assert.True(Near(new Vector3(0, 1, 6), player.position), $"{player.position}");
        Host.Run("50");
        Assert.Contains("Speed=0", Shown("Body"));
        Host.Run("10 Jump");
        Assert.True(player.position.y > 1.5f);
        Host.Run("40");
        Assert.Equal(1, player.position.y, 3);
        Host.Run("20 Crouch");
        Assert.Equal(1, controller.height);
        Assert.Equal(0.5f, player.position.y, 3);
        Host.Run("2");
        Assert.Equal(2, controller.height);
        Assert.Equal(1, player.position.y, 3);
        Host.Run("117 Vertical=1 Crouch", "1");
        Assert.True(Near(new Vector3(0, 0.5f, 13), player.position, 0.05f), $"{player.position}");
        Assert.Equal(1, controller.height);
        Host.Run("50 Horizontal=1");
        Assert.Equal(2, controller.height);
        Assert.True(Near(Vector3.right, GameObject.Find("Body").transform.forward, 0.05f));
    }

    [Fact]
    public void MouseTurnsTheCameraPivotThatFollowsThePlayer()
    {
        Scene("EnemyTest", "20 Mouse_X=10", "20");
        var pivot = GameObject.Find("Camera Pivot").transform;
        Assert.Equal(40, pivot.rotation.eulerAngles.y, 1);
        Host.Run("20 Mouse_Y=5");
        Assert.True(Near(Vector3.up, pivot.forward));
        Host.Run("40 Mouse_Y=-5");
        Assert.True(Near(-Vector3.up, pivot.forward));
        Host.Run("50 Vertical=1");
        var player = GameObject.Find("Player").transform.position;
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
}
