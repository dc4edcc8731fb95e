/*
 * Orbit camera for a hotspot tour. While the left button is held, each frame it checks for clicks
 * on the current exhibit (LoadTips) and on Point hotspots (HotPoint). It then either orbits the
 * camera around centerPoint or, when viewLock is set, rotates the locked exhibit and stops its
 * idle spin. Clicking a Point tweens this object 1.8 units above it and records its PointTest in
 * lastPoint. Points with isLock also turn the camera toward their exhibit and lock the view.
 * button.QuitClick clears viewLock.
 */
using UnityEngine;
using DG.Tweening;

public class cam : MonoBehaviour
{
    [SerializeField] private float rotateSpeed = 10f;

    private Camera _mainCamera;

    [SerializeField] private Transform centerPoint;
    /// <summary>
    /// While set, drags rotate lastPoint.targetObj instead of the camera, and hotspot clicks are
    /// ignored.
    /// </summary>
    public bool viewLock;
    private GameObject target;
    private float angle = 0;
    public PointTest lastPoint;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        _mainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // LoadTips runs before HotPoint, so clicking the exhibit locks the view before
            // HotPoint checks viewLock in the same frame.
            LoadTips();
            HotPoint();

            if (viewLock != true)
            {
                CameraRotate(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            }
            else
            {
                lastPoint.targetObj.GetComponent<HotPoint>().Islock = true;
                // Mouse Y becomes rotation about X and negated Mouse X becomes rotation about Y,
                // both scaled by rotateSpeed. Example: a horizontal input of 0.5 at speed 10 turns
                // the exhibit -5 degrees about Y.
                lastPoint.targetObj.Rotate(new Vector3(Input.GetAxis("Mouse Y"), -Input.GetAxis("Mouse X"), 0) *
                                           rotateSpeed);
            }
        }
    }

    public void CameraRotate(float _mouseX, float _mouseY)
    {
        if (Input.GetMouseButton(0))
        {
            // The button check repeats the one in Update, so calling this without the button held
            // does nothing.
            _mainCamera.transform.RotateAround(centerPoint.position, Vector3.up, (_mouseX * rotateSpeed));
            angle += _mouseY * rotateSpeed;

            {
                // Pitch orbits about the camera's own right axis, taken after the yaw step.
                _mainCamera.transform.RotateAround(centerPoint.position, _mainCamera.transform.right,
                    _mouseY * rotateSpeed);
            }
        }
    }

    public void LoadTips()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction, Color.red);
        // The raycast reaches 100 units and matches by tag, not by layer.
        if (Physics.Raycast(ray, out RaycastHit hit, 100))
        {
            if (hit.collider.tag == "Exhibits")
            {
                // Only the exhibit of the hotspot last visited, the one the view locks onto, opens
                // its tips.
                if (Input.GetMouseButtonDown(0) && lastPoint != null && hit.transform == lastPoint.targetObj)
                {
                    viewLock = true;
                    lastPoint.targetObj.GetComponent<Item>().ShowTips();
                    lastPoint.targetObj.GetComponent<buttonManage>().ShowButton();
                }
            }
        }
    }

    public void HotPoint()
    {
        if (viewLock != true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Debug.DrawRay(ray.origin, ray.direction, Color.red);
                if (Physics.Raycast(ray, out RaycastHit hit, 100))
                {
                    if (hit.collider.tag == "Point")
                    {
                        Vector3 pos = hit.transform.position;
                        pos.y += 1.8f;
                        // This object tweens over 1 second, while lastPoint is updated at once.
                        transform.DOMove(pos, 1f);
                        // The isLock check below needs the hit Point to carry PointTest.
                        lastPoint = hit.collider.GetComponent<PointTest>();
                        
                        if (lastPoint.isLock)
                        {
                            // Turns at once to face the exhibit from where the 1-second move ends.
                            _mainCamera.transform.rotation = Quaternion.LookRotation(lastPoint.targetObj.position - pos);
                            viewLock = true;
                        }
                    }
                }
            }
        }
    }
}
