/*
 * Turns accumulated mouse movement into a camera rotation. setCameraPlayer stores the camera and
 * its starting rotation, then each Move call adds the scaled mouse deltas to a yaw/pitch pair and
 * applies them on top of that start rotation.
 */
using DefaultNamespace;
using UnityEngine;

namespace CameraController
{
    public class MoveCamera
    {
        private Vector2 cameraAngle;
        private Quaternion cameraOriginalRotation;
        private Quaternion rotationY;
        private Quaternion rotationX;
        private Camera playerCamera;
        
        public float sensitivityK = 2f;
        
        /// <summary>
        /// Must run before Move, which writes to playerCamera's transform.
        /// </summary>
        public void setCameraPlayer(Camera playerCamera)
        {
            cameraOriginalRotation = playerCamera.transform.rotation;
            this.playerCamera = playerCamera;
        }

        public void Move()
        {
            // With sensitivityK at 2, an axis delta of 1.5 adds 3 degrees.
            cameraAngle.x += Input.GetAxis("Mouse X") * sensitivityK;
            cameraAngle.y += Input.GetAxis("Mouse Y") * sensitivityK;
            cameraAngle = normalizeAngle(cameraAngle);
            rotationX = Quaternion.AngleAxis(cameraAngle.x, Vector3.up);
            rotationY = Quaternion.AngleAxis(cameraAngle.y, Vector3.left); 
            playerCamera.transform.rotation = cameraOriginalRotation * rotationX * rotationY;
        }
        
        public Quaternion  GetRotationX()
        {
            // Yaw only, without pitch, using rotationX from the most recent Move.
            return cameraOriginalRotation * rotationX;
        }
        public Quaternion getOnlyHorizontal()
        {
            // Built from the current yaw without the start rotation, unlike GetRotationX.
            return Quaternion.AngleAxis(cameraAngle.x, Vector3.up);
        }
        
        private Vector2 normalizeAngle(Vector2 CameraAngle0)
        {
            // Yaw wraps with its sign kept (370 gives 10, -370 gives -10), while pitch is clamped
            // to the range -90 to 90.
            CameraAngle0.x %= 360;
            if (CameraAngle0.y > 90)
            {
                CameraAngle0.y = 90;
            }
            if (CameraAngle0.y < -90)
            {
                CameraAngle0.y = -90;
            }
            return CameraAngle0;
            
        }

        public Camera GetPlayerCamera()
        {
            return playerCamera;
        }
        
    }
}
