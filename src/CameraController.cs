using UnityEngine;

/// <summary>
/// Eases the camera toward newZoom each frame, so changing newZoom moves the camera.
/// </summary>
public class CameraController : MonoBehaviour
{
    public Transform cameraTransform;
    public Vector3 newZoom;
    public float movementTime;

    void Start()
    {
        newZoom = cameraTransform.localPosition;
    }

    void Update()
    {
        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, newZoom, Time.deltaTime * movementTime);
    }
}
