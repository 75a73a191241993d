using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Watches the board during play: when it has come to rest it asks SpawnController for the
/// no-move check (StartCheckNomoreMove), and after a while without a touch it hints a group
/// that can be popped.
/// </summary>
public class Supporter : MonoBehaviour
{
    public static Supporter sp;

    // 힌트까지 기다리는 시간(초)
    const float SUGGESTION_DELAY = 5f;
    // 이만큼 움직임이 없으면 보드가 멈춘 것으로 본다.
    const float SETTLE_TIME = 0.6f;

    float idleTime;
    float settleTime;
    int lastCount = -1;
    int lastBoard;
    bool isChecked;
    List<JewelObj> suggestion = new List<JewelObj>();

    /// <summary>
    /// True while the board is at rest (no piece moving, made, taken or changed for SETTLE_TIME).
    /// </summary>
    internal bool isSettled
    {
        get { return settleTime >= SETTLE_TIME; }
    }

    void Awake()
    {
        sp = this;
    }

    void Update()
    {
        GameController gc = GameController.action;
        if (gc == null)
            return;

        int count = gc.jewels.transform.GetChildCount();
        int board = BoardSign();
        if (count != lastCount || board != lastBoard || IsMoving())
        {
            lastCount = count;
            lastBoard = board;
            settleTime = 0;
            isChecked = false;
        }
        else
        {
            settleTime += Time.deltaTime;
        }

        if (gc.GameState != (int)GAMESTATE.GAMING)
            return;

        if (isSettled && !isChecked)
        {
            isChecked = true;
            SpawnController.spawnCon.StartCheckNomoreMove();
        }

        if (!gc.useItem && isSettled)
        {
            idleTime += Time.deltaTime;
            if (idleTime >= SUGGESTION_DELAY && suggestion.Count == 0)
                ShowSuggestion();
        }
    }

    // 블록 종류가 바뀌어도(색 변경 등) 다시 검사한다.
    int BoardSign()
    {
        int sign = 0;
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
                sign = sign * 31 + (j == null ? -1 : j.jewel.JewelType);
            }
        }
        return sign;
    }

    bool IsMoving()
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
                if (j == null)
                    continue;
                Vector3 p = j.transform.localPosition;
                if (p.x != j.jewel.JewelPosition.x || p.y != j.jewel.JewelPosition.y)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when a move is left: a special piece to tap, a connected group of three or more of
    /// one colour to pop, or a swap that lines up three.
    /// </summary>
    public bool isNoMoreMove()
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
                if (j == null)
                    continue;
                int t = j.jewel.JewelType;
                if (t == (int)JewelObj.JewelType.GAMESET || t == (int)JewelObj.JewelType.SPHELPERBLOCK)
                    return true;
                if (t < (int)JewelObj.JewelType.CINNUMON && FindGroup(x, y).Count >= 3)
                    return true;
                if (t < (int)JewelObj.JewelType.CINNUMON && (CanSwap(j, x + 1, y) || CanSwap(j, x, y + 1)))
                    return true;
            }
        }
        return false;
    }

    // GameController.Moving 과 같은 판정
    bool CanSwap(JewelObj a, int x, int y)
    {
        if (x > 7 || y > 7)
            return false;
        JewelObj b = JewelSpawner.spawn.JewelGribScript[x, y];
        if (b == null || b.jewel.JewelType >= (int)JewelObj.JewelType.CINNUMON || b.jewel.JewelType == a.jewel.JewelType)
            return false;
        Vector2 pa = a.jewel.JewelPosition;
        Vector2 pb = b.jewel.JewelPosition;
        int n1 = Ulti.ListPlus(a.GetCollumn(pb, a.jewel.JewelType), a.GetRow(pb, a.jewel.JewelType), a).Count;
        int n2 = Ulti.ListPlus(b.GetCollumn(pa, b.jewel.JewelType), b.GetRow(pa, b.jewel.JewelType), b).Count;
        return n1 >= 2 || n2 >= 2 || n1 + n2 > 2;
    }

    /// <summary>
    /// The pieces of the same type connected to [x, y] (the group a press selects).
    /// </summary>
    List<JewelObj> FindGroup(int x, int y)
    {
        List<JewelObj> group = new List<JewelObj>();
        JewelObj first = JewelSpawner.spawn.JewelGribScript[x, y];
        Stack<JewelObj> open = new Stack<JewelObj>();
        open.Push(first);
        group.Add(first);
        while (open.Count > 0)
        {
            JewelObj j = open.Pop();
            int jx = (int)j.jewel.JewelPosition.x;
            int jy = (int)j.jewel.JewelPosition.y;
            Visit(jx - 1, jy, first.jewel.JewelType, group, open);
            Visit(jx + 1, jy, first.jewel.JewelType, group, open);
            Visit(jx, jy - 1, first.jewel.JewelType, group, open);
            Visit(jx, jy + 1, first.jewel.JewelType, group, open);
        }
        return group;
    }

    void Visit(int x, int y, int type, List<JewelObj> group, Stack<JewelObj> open)
    {
        if (x < 0 || x > 7 || y < 0 || y > 7)
            return;
        JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
        if (j != null && j.jewel.JewelType == type && !group.Contains(j))
        {
            group.Add(j);
            open.Push(j);
        }
    }

    void ShowSuggestion()
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
                if (j == null || j.jewel.JewelType >= (int)JewelObj.JewelType.CINNUMON)
                    continue;
                List<JewelObj> group = FindGroup(x, y);
                if (group.Count >= 3)
                {
                    suggestion = group;
                    foreach (JewelObj item in suggestion)
                        item.transform.GetChild(2).gameObject.SetActive(true);
                    return;
                }
            }
        }
    }

    public void RefreshTime()
    {
        idleTime = 0;
    }

    public void StopSuggestionAnim()
    {
        idleTime = 0;
        foreach (JewelObj item in suggestion)
        {
            if (item != null && !item.Selected)
                item.transform.GetChild(2).gameObject.SetActive(false);
        }
        suggestion.Clear();
    }
}
