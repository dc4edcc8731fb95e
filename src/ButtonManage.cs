/*
 * Handles the menu buttons. menuClick and mapClick each show and hide a panel using a 1/2 counter.
 * withdrawfromClick opens a confirm panel, which cancelClick hides and DetermineClick answers by
 * asking the Android host activity to stop the player. A map button moves the camera, which Start
 * stores as Player, to a hotspot through that hotspot's Game_HotPoint. Awake turns off Unity
 * analytics and performance reporting and starts a 15-second timer that changes which quit object
 * is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonManage : MonoBehaviour
{
    /// <summary>
    /// 1 means the object-button panel is hidden and 2 means it is shown. menuClick flips between
    /// the two, and any other value would make clicks do nothing.
    /// </summary>
    private int value = 1;
    private int mapValue = 1;
    [SerializeField] public Transform Player;
    [SerializeField] private Button menu;
    [SerializeField] private Button map;
    [SerializeField] private Button withdrawfrom;
    [SerializeField] private GameObject ObjButton;
    [SerializeField] private GameObject Tips;
    [SerializeField] private GameObject Maps;
    private Camera _maincamera;
    public GameObject[] quitObj;
    /// <summary>
    /// Declares a native StopUnity function resolved from "__Internal", the library name Unity uses
    /// for functions linked into the player build itself.
    /// </summary>
    [DllImport("__Internal")]
    extern public static void StopUnity();


    private void Awake()
    {
        Analytics.enabled = false;
        Analytics.deviceStatsEnabled = false;
        Analytics.initializeOnStartup = false;
        Analytics.limitUserTracking = false;
        PerformanceReporting.enabled = false;
        
        StartCoroutine(showQuit());
    }

    IEnumerator showQuit()
    {
        // quitObj needs at least two elements. After 15 seconds element 0 is shown and element 1
        // is hidden.
        yield return new WaitForSeconds(15);
        quitObj[0].SetActive(true);
        quitObj[1].SetActive(false);
    }

    void Start()
    {
        // Player is overwritten with the main camera's transform, so any Inspector value is
        // dropped. MapbuttonClick moves this transform.
        Player = Camera.main.transform;
    }


    void Update()
    {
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

    public void MapbuttonClick(Transform Target)
    {
        // Target must carry a Game_HotPoint. MoveMap puts Player 2 units above the hotspot, facing
        // the hotspot's forward direction.
        Target.GetComponent<Game_HotPoint>().MoveMap(Player);
    }


    public void withdrawfromClick()
    {
        Tips.SetActive(true);
    }

    public void DetermineClick()
    {
        showHostMainWindow();
    }

    public void cancelClick()
    {
        Tips.SetActive(false);
    }

    void showHostMainWindow()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Through JNI, this gets the current Android activity from UnityPlayer and calls its
            // Java method named StopUnity. Any exception from these calls is caught and ignored,
            // so the click then has no further effect.
            AndroidJavaObject jo =
                jc.GetStatic<AndroidJavaObject>("currentActivity"); //获取android当前的activity
            jo.Call("StopUnity"); //调用当前activity的某个方法
        }
        catch (Exception)
        {
        }
    }
}
