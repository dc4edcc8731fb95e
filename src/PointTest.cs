/*
 * Hotspot data read by cam. When isLock is set, clicking this point turns the camera toward
 * targetObj and locks the view.
 */
using UnityEngine;

public class PointTest : MonoBehaviour
{
    public bool isLock;

    public Transform targetObj;
    void Start()
    {
        
    }

}
