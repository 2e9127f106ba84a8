/*
 * Follows a target along x only, for an owner that calls lateUpdate each frame. The camera eases
 * toward a point ahead of the target, clamped between X_MIN and x_max, unless setAvtive(false) has
 * paused it.
 */
using UnityEngine;

public class CameraController
{
    private static float X_MIN;
    private static float CONSTANT_CAMERA_POSITION_Z = -10;
    private static float CONSTANT_CAMERA_POSITION_Y;

    private static float CAMERA_SPEED = 0.05f;

    public Transform target;
    public Transform camera;
    private float x_max;
    private Vector3 currentVelocity;
    private float targetOffset;
    private bool enable = true;

    public CameraController(GameAreaObjects gameAreaObjects, float x_max)
    {
        this.camera = gameAreaObjects.cameraMain.mainCamera.transform;
        this.target = gameAreaObjects.cameraMain.cameraTarget.transform;
        this.x_max = x_max;

        float screenRatio = (float)Screen.width / (float)Screen.height;
        float aspectRatio = Camera.main.orthographicSize;
        float screenWidthInWorldSpace = aspectRatio * screenRatio;
        // aspectRatio holds the orthographic size, half the view height, so the product is half
        // the view width. At size 3.6 and 16:9 that is 6.4, giving an offset of about 3.56.
        targetOffset = screenWidthInWorldSpace / 1.8f;
    }

    public void setAvtive(bool enable)
    {
        this.enable = enable;
    }

    public void lateUpdate()
    {
        if (enable)
        {
            // X_MIN and CONSTANT_CAMERA_POSITION_Y are never assigned, so both are 0. SmoothDamp
            // reaches the point in about 0.05 seconds and keeps z at -10.
            float targetX = Mathf.Clamp(target.position.x + targetOffset, X_MIN, x_max);
            camera.position = Vector3.SmoothDamp(camera.position, new Vector3(targetX, CONSTANT_CAMERA_POSITION_Y, CONSTANT_CAMERA_POSITION_Z), ref currentVelocity, CAMERA_SPEED);
        }
    }
}
