/*
 * Finds a child Animator in Start. PlayAni sets its isPlay bool, and HideTips deactivates every
 * object in Tips, as Game_HotPoint.StopPlay does.
 */
using UnityEngine;

public class Item_Animation : MonoBehaviour
{
    public Animator tragetAnimator;
    public GameObject[] Tips;

    void Start()
    {
        tragetAnimator = gameObject.GetComponentInChildren<Animator>();
    }

    public void HideTips()
    {
        foreach (GameObject obj in Tips)
        {
            obj.SetActive(false);
        }
    }

    public void PlayAni()
    {
        tragetAnimator.SetBool("isPlay",true);
    }
    
}
