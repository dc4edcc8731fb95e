/*
 * Rotates an exhibit. While isActive is set (Game_HotPoint.Enter sets it), a left-button drag in
 * the editor or WebGL orbits target around this object. On other platforms, a one-finger touch
 * orbits this object around target. When inactive, the exhibit spins 0.5 degrees per frame about
 * its up axis. ShowTips and HideTips switch the Tips object on and off.
 */
using System;
using UnityEngine;

public class Game_Item : MonoBehaviour
{
    [SerializeField] private string TipsText;
    [SerializeField] private float rotateSpeed = 1f;
    public bool isActive;
    private Vector3 tmprot;
    public Tips Tips;

    public MouseSettings mouseSettings = new MouseSettings(0, 0.1f, 0.5f);
    public Range angleRange = new Range(-45, 60);
    private float damper = 2;
    private Vector2 targetAngles;
    private Vector2 currentAngles;
    private float currentDistance;
    public Transform target;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // Both axes are negated here, so a vertical drag turns exhibits the opposite way from
            // the camera controller.
            Rotate(-Input.GetAxis("Mouse X"), -Input.GetAxis("Mouse Y"));
        }
        else
        {
            // The idle spin is per frame and not scaled by time, so it turns faster at higher
            // frame rates.
            transform.Rotate(Vector3.up, 0.5f);
        }
        
    }
    
    private void Rotate(float _mouseX, float _mouseY)
    {

        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WebGLPlayer)
        {
            if (Input.GetMouseButton(0))
            {
                // target is moved around this object's position. Pitch is about target's own right
                // axis.
                target.RotateAround(transform.position, Vector3.up, (_mouseX * rotateSpeed));
                target.RotateAround(transform.position, target.right, _mouseY * rotateSpeed);
            }
            
        }
        else
        {
            // Orbits around target, keeping the exhibit's current distance from it.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Touch touch = Input.GetTouch(0);
                    if (!Camera.main.orthographic)
                    {
                        targetAngles.y -= touch.deltaPosition.x * mouseSettings.pointerSensitivity;
                        targetAngles.x += touch.deltaPosition.y * mouseSettings.pointerSensitivity;
                        targetAngles.x = Mathf.Clamp(targetAngles.x, angleRange.min, angleRange.max);
                        // Easing: each frame with finger movement closes damper × deltaTime of the
                        // gap. Example: 2 × 0.016 is about 3% at 60 fps, so the orbit lags the
                        // finger and only advances on frames where the finger moves.
                        currentAngles = Vector2.Lerp(currentAngles, targetAngles, damper * Time.deltaTime);
                        Quaternion adjRotation = Quaternion.Euler(currentAngles);
                        currentDistance = Vector3.Distance(transform.position, target.position);
                        // This object is placed along adjRotation's forward from target and given
                        // that rotation, so its forward points away from target.
                        Vector3 position = target.position + (adjRotation * Vector3.forward * currentDistance);
                        transform.position = position;
                        transform.rotation = adjRotation;
                    }
                }
            }
        }
    }

    public void ShowTips()
    {
        Tips.gameObject.SetActive(true);
    }

    public void HideTips()
    {
        Tips.gameObject.SetActive(false);
    }
}
