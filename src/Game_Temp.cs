/*
 * Static slots shared between scripts: the player controller, a tips object, the current hotspot
 * and a PlayNext flag that TipsController sets.
 */
using System;
using UnityEngine;

public static class Game_Temp
{
   public static Controller_Player _Player;

   public static Tips tips;

   public static Game_HotPoint hotPoint;

   public static Boolean PlayNext = true;

}
