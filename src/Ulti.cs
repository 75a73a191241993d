using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Board helpers: list joining for the swap check, and the moves of a piece. All positions are
/// local to GameController.jewels, one unit a cell. A piece follows only its latest move: each
/// move takes a new JewelObj.moveId and an older one stops when the id changes.
/// </summary>
public static class Ulti
{
    /// <summary>
    /// l1, then bonus, then l2. bonus is the piece itself, so Count >= 2 means it has a partner.
    /// </summary>
    public static List<JewelObj> ListPlus(List<JewelObj> l1, List<JewelObj> l2, JewelObj bonus)
    {
        List<JewelObj> list = new List<JewelObj>();
        list.AddRange(l1);
        list.Add(bonus);
        list.AddRange(l2);
        return list;
    }

    /// <summary>
    /// Moves obj to localTarget in duration seconds (the swap). The move runs on GameController
    /// and stops when obj is destroyed.
    /// </summary>
    public static void MoveTo(GameObject obj, Vector2 localTarget, float duration)
    {
        GameController.action.StartCoroutine(IEMove(obj, obj.transform.localPosition, localTarget, duration));
    }

    /// <summary>
    /// Moves obj from one local point to another in duration seconds. f is the x distance the move
    /// covers (to.x - from.x); the line is drawn from from along x by f.
    /// </summary>
    public static void MoveTo(GameObject obj, Vector2 from, Vector2 to, float duration, float f)
    {
        GameController.action.StartCoroutine(IEMove(obj, from, new Vector2(from.x + f, to.y), duration));
    }

    static IEnumerator IEMove(GameObject obj, Vector2 from, Vector2 to, float duration)
    {
        JewelObj jo = obj.GetComponent<JewelObj>();
        int id = 0;
        if (jo != null)
            id = ++jo.moveId;
        Transform t = obj.transform;
        float z = t.localPosition.z;
        float time = 0;
        while (obj && (jo == null || jo.moveId == id))
        {
            time += Time.deltaTime;
            float r = duration > 0 ? time / duration : 1;
            if (r >= 1)
            {
                t.localPosition = new Vector3(to.x, to.y, z);
                break;
            }
            t.localPosition = new Vector3(from.x + (to.x - from.x) * r, from.y + (to.y - from.y) * r, z);
            yield return null;
        }
    }

    // 1: -y (아래로), 2: +y, 3: -x, 4: +x
    public static IEnumerator IEDrop1(GameObject obj, Vector2 target, float speed)
    {
        return IEDrop(obj, target, speed, 0, -1);
    }

    public static IEnumerator IEDrop2(GameObject obj, Vector2 target, float speed)
    {
        return IEDrop(obj, target, speed, 0, 1);
    }

    public static IEnumerator IEDrop3(GameObject obj, Vector2 target, float speed)
    {
        return IEDrop(obj, target, speed, -1, 0);
    }

    public static IEnumerator IEDrop4(GameObject obj, Vector2 target, float speed)
    {
        return IEDrop(obj, target, speed, 1, 0);
    }

    /// <summary>
    /// Moves along (dx, dy) at speed units a second until the target is reached, then lands.
    /// The egg landing asks GameController.WinChecker whether it reached the rescue line.
    /// </summary>
    static IEnumerator IEDrop(GameObject obj, Vector2 target, float speed, int dx, int dy)
    {
        JewelObj jo = obj.GetComponent<JewelObj>();
        int id = ++jo.moveId;
        Transform t = obj.transform;
        while (obj && jo.moveId == id)
        {
            Vector3 p = t.localPosition;
            float step = speed * Time.deltaTime;
            float x = p.x + dx * step;
            float y = p.y + dy * step;
            bool arrived = false;
            if (dx == 0)
            {
                x = target.x;
                if ((dy < 0 && y <= target.y) || (dy > 0 && y >= target.y))
                    arrived = true;
            }
            else
            {
                y = target.y;
                if ((dx < 0 && x <= target.x) || (dx > 0 && x >= target.x))
                    arrived = true;
            }
            // 반대쪽에서 출발한 경우(교환 중 재지정 등)에도 목표에서 멈춘다.
            if ((dx == 0 && (target.y - p.y) * dy <= 0) || (dy == 0 && (target.x - p.x) * dx <= 0))
                arrived = true;

            if (arrived)
            {
                t.localPosition = new Vector3(target.x, target.y, p.z);
                jo.Landed();
                break;
            }
            t.localPosition = new Vector3(x, y, p.z);
            yield return null;
        }
    }
}
