/*
 * Spins an object about its local Y axis at rotateSpeed degrees per second, and shows, hides or
 * destroys an ObjectTips label. Awake puts the object on the Point layer. cam and button call
 * ShowTips and HideTips on the exhibit tied to the last hotspot.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    [SerializeField] private string TipsText;
    [SerializeField] private Transform tipsPos;

    [SerializeField] private float rotateSpeed;
    private Vector3 tmprot;
    public ObjectTips ObejctTips;

    void Awake()
    {
        gameObject.layer = LayerMask.NameToLayer("Point");
    }

    // Update is called once per frame
    void Update()
    {
        tmprot = transform.localEulerAngles;
        tmprot.y += rotateSpeed * Time.deltaTime;
        transform.localEulerAngles = tmprot;
        // Wraps the angle kept in tmprot; rotateSpeed stays as set.
        if (tmprot.y >= 360)
        {
            tmprot.y -= 360;
        }
    }

    public void ShowTips()
    {
        // A non-empty TipsText replaces the label's text. ObjectTips copies its text into the UI
        // only in its own Start, so a change made after that is not displayed.
        if (string.IsNullOrEmpty(TipsText) != true && ObejctTips != null)
        {
            ObejctTips.TipsText = TipsText;
        }

        if (ObejctTips != null)
        {
            ObejctTips.gameObject.SetActive(true);
        }
        

    }

    public void HideTips()
    {
        if (ObejctTips != null)
        {
            ObejctTips.gameObject.SetActive(false);
        }
        
    }

    public void ExitTips()
    {
        // ObejctTips must be set. Once it is destroyed, Unity's null check treats it as null, so
        // later ShowTips and HideTips calls do nothing.
        Destroy(ObejctTips.gameObject);
    }
}
