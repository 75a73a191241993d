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
    // CellEffect 값의 이름. 필드와 이름이 겹치지 않게 CellEffects로 둔다.
    public enum CellEffects { NONE = 0, LOCK = 6, DONTDESTROY = 7 }
    public int CellCrushCount;


    //박스 여부판정
    public bool isBox = false;

}
