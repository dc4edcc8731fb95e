/*
 * Shows TipsText in a UI Text once in Start. Each frame it copies the main camera's local Euler
 * angles, so the label is oriented the same way as the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
   [SerializeField] private Text tips;

   public string TipsText = "请设置文字";

   void Start()
   {
      tips.text = TipsText;
   }

   // Update is called once per frame
   void Update()
   {
      transform.localEulerAngles = Camera.main.transform.localEulerAngles;
   }
}
