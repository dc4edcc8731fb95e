/*
 * Limits how the app can run. Start counts launches in the PlayerPrefs key miwen and quits once
 * the stored count exceeds Counts. When isTime is on, Update quits on every frame once today's
 * date is past the fixed date in time. Each quit also shows Shuiyin if it is assigned.
 */
using System;
using UnityEngine;

public class jiaMi : MonoBehaviour
{
    private int mi;
    private bool isQuit;
    private DateTime time = new DateTime(2020, 2, 20);
    [SerializeField] private int Counts;
    [SerializeField] private bool isTime;
    [SerializeField] private GameObject Shuiyin;

    void Start()
    {
        // The count is checked before it is incremented. Example: with Counts 3, stored values 0
        // to 3 run, so four launches run and the fifth quits. The counter is still incremented
        // after a quit.
        if (PlayerPrefs.GetInt("miwen") > Counts || isQuit == true)
        {
            Application.Quit();
            showShuiyin();
        }

        mi = PlayerPrefs.GetInt("miwen");
        mi++;
        PlayerPrefs.SetInt("miwen", mi);
    }
    
    private void Update()
    {
        // DateTime.Today is the local date. The comparison is strictly after, so the day in time
        // itself still runs.
        if (DateTime.Today > time && isTime)
        {
            isQuit = true;
            Application.Quit();
            showShuiyin();
        }
    }
    
    void showShuiyin()
    {
        if (Shuiyin != null)
        {
            Shuiyin.SetActive(true);
        }
    }
    
}
