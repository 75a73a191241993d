using System;
using UnityEngine;

/// <summary>
/// Serializable, so Unity can store it and show it in the inspector.
/// </summary>
[Serializable]
public class Cell
{
    public int CellType;
    public Vector2 CellPosition;
    public int CellEffect;
    public int CellCrushCount;


    //박스 여부판정
    public bool isBox = false;

}
