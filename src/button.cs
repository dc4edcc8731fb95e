/*
 * Menu handler for the cam-based scene. Start finds the Main Camera by name, and the methods work
 * through its cam component. QuitClick releases the exhibit lock and hides that exhibit's tips,
 * Quit button and spin lock. menuClick and mapClick show and hide panels using 1/2 counters. A map
 * button sends the camera to a hotspot. DetermineClick quits the application after confirmation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class button : MonoBehaviour
{
    private int value = 1;
    private int mapValue = 1;
    public GameObject Exhibits;
    public GameObject camera;
    [SerializeField] private Button Quit;
    [SerializeField] private Button menu;
    [SerializeField] private Button map;
    [SerializeField] private Button withdrawfrom;
    [SerializeField] private GameObject ObjButton;
    [SerializeField] private GameObject Tips;
    [SerializeField] private GameObject Maps;
    private Camera _maincamera;

    void Start()
    {
        // Find returns null if no active object is named Main Camera, and every cam call below
        // depends on it.
        camera = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void QuitClick()
    {
        // viewLock is cleared first because cam.HotPoint does nothing while it is set. lastPoint
        // must not be null, and its targetObj must carry Item, buttonManage and HotPoint.
        camera.GetComponent<cam>().viewLock = false;
        camera.GetComponent<cam>().HotPoint();
        camera.GetComponent<cam>().lastPoint.targetObj.GetComponent<Item>().HideTips();
        camera.GetComponent<cam>().lastPoint.targetObj.GetComponent<buttonManage>().HideButton();
        // Clearing Islock lets HotPoint start its idle spin again.
        camera.GetComponent<cam>().lastPoint.targetObj.GetComponent<HotPoint>().Islock = false;
    }

    public void menuClick()
    {
        if (value == 1)
        {
            ObjButton.SetActive(true);
            value = 2;
        }
        else if (value == 2)
        {
            ObjButton.SetActive(false);
            value = 1;
        }
    }

    public void mapClick()
    {
        if (mapValue == 1)
        {
            Maps.SetActive(true);
            mapValue = 2;
        }
        else if (mapValue == 2)
        {
            Maps.SetActive(false);
            mapValue = 1;
        }
    }
    

    /// <summary>
    /// Places the camera 1.8 units above the hotspot, which itself stays where it is.
    /// </summary>
    public void MapbuttonClick(Transform Target)
    {
        if (Target != null)
        {
            Vector3 pos = Target.position;
            // Unlike a hotspot click in cam, this sets the position instantly and leaves the
            // rotation and lastPoint unchanged.
            camera.GetComponent<cam>().HotPoint();

            pos.y += 1.8f;
            Camera.main.transform.position = pos;
        }
    }
    
    public void withdrawfromClick()
    {
        Tips.SetActive(true);
    }

    public void DetermineClick()
    {
        // Application.Quit has no effect in the editor, so there the log line is the only visible
        // result.
        Application.Quit();
        Debug.Log("11");
    }

    public void cancelClick()
    {
        Tips.SetActive(false);
        // Cancel closes both the confirm panel and the object-button panel.
        ObjButton.SetActive(false);
    }


}
