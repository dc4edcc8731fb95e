/*
 * Static slot holding one Item, shared by any script without needing an instance.
 */
using UnityEngine;

public class Temp
{
    public static Item ActiveItem;
}
