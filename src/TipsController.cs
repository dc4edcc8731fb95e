/*
 * Calling IsPlayeNext sets the shared Game_Temp.PlayNext flag to true.
 */
using UnityEngine;
using DG.Tweening;

public class TipsController : MonoBehaviour
{
    
   public void IsPlayeNext()
   {
      Game_Temp.PlayNext = true;
   }
}
