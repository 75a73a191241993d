/*
 * Serializable record of one jewel's type, position, power and flags.
 */
using System;
using UnityEngine;

[Serializable]
public class Jewel
{
    public int JewelType;
    public Vector2 JewelPosition;
    public int JewelPower;
    public bool isRainbow;
    public int saveType;
}
