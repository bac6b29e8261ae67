/*
 * Rotates a pivot object from mouse input when mouseControl is on. Horizontal mouse movement yaws
 * around world up, and vertical movement pitches around the left axis. Both rotations are applied
 * on top of the pivot's rotation at start. The angles add up over frames, with yaw wrapped and
 * pitch clamped to ±90 degrees. cameraAngleVelocity carries the smoothing state from frame to
 * frame.
 */
using UnityEngine;

public class RotateCenterCamera : MonoBehaviour
{
    private Vector2 cameraAngle = Vector2.zero;
    public float sensitivityK = 2;
    public float smoothRotate = 0.02f;
    private Vector2 cameraAnglePrevious;
    private Vector2 cameraAngleVelocity;
    private Quaternion cameraOriginalRotation;
    private Quaternion rotationY;
    private Quaternion rotationX;
    public GameObject pointForRotate;
    private Camera playerCamera;
    public bool mouseControl = false;

    void Start()
    {
        // Captured once, so every rotation is measured from the pivot's pose at start.
        cameraOriginalRotation = pointForRotate.transform.rotation;
    }

    void Update()
    {
        if (!mouseControl)
            return;
        Move();
    }


    public void Move()
    {
        cameraAnglePrevious = cameraAngle;
        cameraAngle.x += Input.GetAxis("Mouse X") * sensitivityK;
        cameraAngle.y += Input.GetAxis("Mouse Y") * sensitivityK;
        cameraAngle = normalizeAngle(cameraAngle);

        // Damps from the previous frame's target toward the new one, so smoothing only spans one
        // frame's input step.
        float smoothX = Mathf.SmoothDampAngle(cameraAnglePrevious.x, cameraAngle.x, ref cameraAngleVelocity.x, smoothRotate);
        float smoothY = Mathf.SmoothDampAngle(cameraAnglePrevious.y, cameraAngle.y, ref cameraAngleVelocity.y, smoothRotate);
        rotationX = Quaternion.AngleAxis(smoothX, Vector3.up);
        rotationY = Quaternion.AngleAxis(smoothY, Vector3.left);
        pointForRotate.transform.rotation = cameraOriginalRotation * rotationX * rotationY;
    }

    /// <summary>
    /// Returns the yaw-only rotation, a heading with no pitch.
    /// </summary>
    public Quaternion GetRotationX()
    {
        return cameraOriginalRotation * rotationX;
    }

    private Vector2 normalizeAngle(Vector2 CameraAngle0)
    {
        // C# % keeps the sign, so yaw stays between -360 and 360; for example, -370 becomes -10.
        CameraAngle0.x = CameraAngle0.x % 360;
        if (CameraAngle0.y > 90)
            CameraAngle0.y = 90;
        if (CameraAngle0.y < -90)
            CameraAngle0.y = -90;
        return CameraAngle0;
    }
}
