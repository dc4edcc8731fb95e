/*
 * Drives the camera rig. Unless isLock is set, each frame it rotates the view by left-mouse drag
 * (WebGL and Windows editor) or one-finger touch (iOS and Android). On a left click it raycasts up
 * to 200 units for a collider tagged Point, stores the hit Game_HotPoint in Game_Temp and asks it
 * to move this transform there. Start registers this instance as Game_Temp._Player so hotspots can
 * lock and unlock it. IsLock and Unlock also hide and show MenuUI, while lockCam and unlockcam
 * only flip the flag.
 */
using System;
using UnityEngine;

public class Controller_Player : MonoBehaviour
{
    public float rotateSpeed = 1f;

    public bool isLock;
    /// <summary>
    /// Only pointerSensitivity is read here. It scales touch movement in pixels into degrees of
    /// rotation.
    /// </summary>
    public MouseSettings mouseSettings = new MouseSettings(0, 0.1f, 0.5f);
    /// <summary>
    /// Pitch limits in degrees. Touch pitch is clamped to min..max, and mouse pitch stops being
    /// applied once the running angle leaves this range.
    /// </summary>
    public Range angleRange = new Range(-45, 60);
    public new Camera camera;

    public GameObject MenuUI;
    private float rotationX = 0;
    private float rotationY = 0;
    /// <summary>
    /// Target rotation for touch input. x is pitch kept across frames, and y is yaw reread from
    /// target on every move.
    /// </summary>
    private Vector2 targetAngles;

    /// <summary>
    /// Running total of mouse pitch, used only to decide whether the next pitch step is applied.
    /// </summary>
    private float angle = 0;

    public Transform target;
    
    // Start is called before the first frame update
    void Start()
    {
        camera = Camera.main;
        Game_Temp._Player = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isLock == false)
        {
            // Mouse X is negated, so dragging right turns the view left.
            CameraRotate(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }

        SendRay();
    }

    public void IsLock()
    {
        isLock = true;
        MenuUI.SetActive(false);
    }

    public void Unlock()
    {
        isLock = false;
        MenuUI.SetActive(true);
    }

    public void lockCam()
    {
        isLock = true;
    }

    public void unlockcam()
    {
        isLock = false;
    }

    void CameraRotate(float _mouseX, float _mouseY)
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Touch touch = Input.GetTouch(0);
                        if (!Camera.main.orthographic)
                        {
                            // Yaw restarts from target's current local yaw on each move, so target
                            // must be assigned. Example: a 10-pixel upward drag at sensitivity 0.1
                            // adds 1 degree of pitch, then clamped to -45..60.
                            targetAngles.y = target.localEulerAngles.y;
                            targetAngles.y -= touch.deltaPosition.x * mouseSettings.pointerSensitivity;
                            targetAngles.x += touch.deltaPosition.y * mouseSettings.pointerSensitivity;
                            targetAngles.x = Mathf.Clamp(targetAngles.x, angleRange.min, angleRange.max);
                            // Rotation is set directly, with no smoothing, and roll is always 0.
                            transform.rotation = Quaternion.Euler(targetAngles);
                        }
                    }
                }
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer ||
                 Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButton(0))
                {
                    // Yaw orbits the camera around this object's position about world up. Pitch
                    // orbits it about the camera's own right axis.
                    camera.transform.RotateAround(transform.position, Vector3.up, (_mouseX * rotateSpeed));
                    angle += _mouseY * rotateSpeed;
                    // Past a limit the pitch step is skipped, but the input stays added to angle.
                    // Example: with max 60 and rotateSpeed 1, angle 59.5 plus 1 gives 60.5 and no
                    // pitch. A later -1 brings it back to 59.5 and rotates again.
                    if (angle > angleRange.max || angle < angleRange.min)
                        return;
                    camera.transform.RotateAround(transform.position, camera.transform.right, _mouseY * rotateSpeed);
                }
            
        }
        
        
    }

    public void SendRay()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction, Color.red);
            // The raycast runs even while locked, but only a Point hit is acted on, and only when
            // unlocked.
            if (Physics.Raycast(ray, out RaycastHit hit, 200))
            {
                switch (hit.collider.tag)
                {
                    case "Point":
                        if (isLock != true)
                        {
                            Game_HotPoint hotPoint = hit.collider.GetComponent<Game_HotPoint>();
                            if (hotPoint != null)
                            {
                                // This must be stored before Move, because Game_HotPoint.Enter,
                                // which runs when the move tween finishes, reads
                                // Game_Temp.hotPoint.
                                Game_Temp.hotPoint = hotPoint;
                                hotPoint.Move(transform);
                            }
                        }

                        break;
                }
            }
        }
    }

}
