/*
 * A clickable hotspot paired with an exhibit. Start tags it Point so Controller_Player's raycast
 * finds it. Move tweens the player 1.8 units above it over one second, after which Enter turns the
 * player toward target, locks it, activates the exhibit for rotation, shows the Quit button and
 * plays the hotspot audio. Exit reverses this, and StopPlay stops the exhibit's timeline. Enter,
 * StopPlay and IsPlay read Game_Temp.hotPoint, so it must be set first, as
 * Controller_Player.SendRay does.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class Game_HotPoint : MonoBehaviour
{
    [SerializeField] private Button Quit;
    public bool canLock;
    public Game_Item target;
    public AudioSource targetAudio;
    public GameObject WanshanTips;

    private PlayableDirector playableDirector;
    private Vector3 MyVector3;
    void Start()
    {
        transform.tag = "Point";
    }

    /// <summary>
    /// Enter runs only when the 1-second DOTween move completes.
    /// </summary>
    public void Move(Transform player, Transform _tar = null)
    {
        Vector3 pos = transform.position;
        pos.y += 1.8f;
        player.DOMove(pos, 1f).OnComplete(() => { Enter(); });
    }

    public void MoveMap(Transform player)
    {
        Vector3 pos = transform.position;
        // MoveMap uses a height of 2 and moves instantly, unlike Move. It does not call Enter, so
        // no lock or audio follows.
        pos.y += 2;
        player.position = pos;
        player.forward = transform.forward;
    }

    public void Exit()
    {
        if (target != null)
        {
            // This deactivates the stored hotspot's exhibit and stops that hotspot's audio, which
            // may belong to a different hotspot than this one. Its target must not be null.
            if (Game_Temp.hotPoint != null)
            {
                Game_Temp.hotPoint.target.isActive = false;
                if (Game_Temp.hotPoint.targetAudio != null)
                {
                    Game_Temp.hotPoint.targetAudio.Stop();
                }
            }
            // Unlock clears isLock again and shows MenuUI.
            Game_Temp._Player.isLock = false;
            StopPlay();
            Quit.gameObject.SetActive(false);
            Game_Temp._Player.Unlock();
            if (targetAudio != null)
            {
                targetAudio.Stop();
            }
           
            
        }
    }

    public void Enter()
    {
        if (target != null)
        {
            Game_Temp._Player.transform.DOLookAt(target.transform.position, 1f);
            // IsLock below sets the same flag and also hides MenuUI.
            Game_Temp._Player.isLock = true;
            Game_Temp.hotPoint.target.isActive = true;
            // Zeroing the local Euler angles undoes any rotation the user gave the exhibit
            // earlier.
            Game_Temp.hotPoint.target.transform.localEulerAngles = Vector3.zero;
            Quit.gameObject.SetActive(true);
            Game_Temp._Player.IsLock();
            if(targetAudio !=null)
            {
                targetAudio.Play();
            }
        }
    }

    public void StopPlay()
    {
        // Finds the timeline on the stored hotspot's exhibit. When there is one, that exhibit must
        // also carry Item_Animation.
        playableDirector = Game_Temp.hotPoint.target.GetComponent<PlayableDirector>();
        if (playableDirector != null)
        {
            playableDirector.Stop();
            Game_Temp.hotPoint.target.GetComponent<Item_Animation>().HideTips();
        }
    }

    public void IsPlay()
    {
        playableDirector = Game_Temp.hotPoint.target.GetComponent<PlayableDirector>();
        if (playableDirector != null)
            playableDirector.Play();
        else
        {
            // With no timeline, WanshanTips is shown for 2 seconds instead.
            WanshanTips.SetActive(true);
            StartCoroutine(HideWanshanTips());
        }
        
            
    }

    IEnumerator HideWanshanTips()
    {
        yield return new WaitForSeconds(2f);
        WanshanTips.SetActive(false);
    }


}
