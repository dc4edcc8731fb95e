/*
 * Makes an object bob up and down. After a random 0.1 to 1.8 second delay, Update advances a phase
 * by speed per second and flips direction each time the phase reaches 1. Meanwhile localPosition.y
 * moves by dis times the curve value per second. Objects with an Animator never bob, because the
 * coroutine sets can back to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flow : MonoBehaviour
{
    [HideInInspector] public bool can = true;
    public bool isFlowUp = true;
    public float dis = 0.01f;
    public float speed = 1f;

    private Vector3 startPos;
    private Vector3 targetPos;

    /// <summary>
    /// The curve rises from 0 to 1 over half a unit of phase and ping-pongs outside its keys (set
    /// in Start), so it never goes negative. Direction therefore comes only from isFlowUp.
    /// </summary>
    [SerializeField] private AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));

    float time = 0;

    void Start()
    {
        can = false;
        startPos = transform.localPosition;
        targetPos = startPos;
        animationCurve.postWrapMode = WrapMode.PingPong;
        animationCurve.preWrapMode = WrapMode.PingPong;
        StartCoroutine(IEStartWait());
    }

    private void Update()
    {
        if (can == true)
        {
            time += Time.deltaTime * speed;
            if (time >= 1)
            {
                time = 0;
                isFlowUp = !isFlowUp;
            }
            if (isFlowUp == true)
            {
                // The offset builds up in targetPos. Example: dis 0.01 with a curve value of 1
                // moves the object 0.01 units per second.
                targetPos.y = targetPos.y + dis * animationCurve.Evaluate(time) * Time.deltaTime;
                transform.localPosition = targetPos;
            }
            else
            {
                targetPos.y = targetPos.y - dis * animationCurve.Evaluate(time) * Time.deltaTime;
                transform.localPosition = targetPos;
            }
        }
    }

    IEnumerator IEStartWait()
    {
        Animator animator = GetComponent<Animator>();

        // The random delay means objects started at the same moment begin bobbing at different
        // times.
        yield return new WaitForSeconds(Random.Range(0.1f, 1.8f));
        can = true;

        if (animator != null)
        {
            can = false;
        }
    }
}
