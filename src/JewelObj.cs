using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of the board (prefab Resources/Prefabs/Jewel.prefab). jewel holds its data; the
/// piece is registered in JewelSpawner.spawn.JewelGribScript/JewelGrib at jewel.JewelPosition and
/// is a child of GameController.jewels, at that local position.
/// Children: 0 SkillCollider (tag "SkillCollider", found by the skill aims), 1 Feelers (the four
/// feeler triggers, active only while selected), 2 chain highlight, 3 skill target ring.
/// </summary>
public class JewelObj : MonoBehaviour
{
    /// <summary>
    /// Plain colours are 0-5. RAINBOW joins any colour while pressed; from 7 on the pieces stay
    /// through a reshuffle and cannot be swapped from (GAMESET and up).
    /// </summary>
    public enum JewelType { RAINBOW = 6, CINNUMON = 7, GAMESET = 8, SPHELPERBLOCK = 9, STAR = 10 }

    /// <summary>
    /// Powers of a GAMESET chain of 2 to 5 pieces. Other powers: 1 row, 2 column, 3 bomb,
    /// 4 gravity, 5 helper, 6 coupon, 11 cross.
    /// </summary>
    public enum JewelSkill { CHAIN2 = 12, CHAIN3, CHAIN4, CHAIN5 }

    public Jewel jewel;
    public SpriteRenderer render;

    public bool Selected;
    public bool Checked;
    public bool isJewelPower;
    public bool superEffect;

    /// <summary>
    /// Same-type selected pieces beside this one, refreshed on selection.
    /// </summary>
    public List<JewelObj> Neighbors = new List<JewelObj>();

    // 가장 최근 이동만 유효하다 (Ulti 참고).
    internal int moveId;

    bool isDestroyed = false;

    // 이전 색 (BlackBlock)
    Color saveColor;

    /// <summary>
    /// Partners of type in the row through pos, left and right of it, this piece left out. Only a
    /// run of two or more partners (a line of three with the piece) is returned; else empty.
    /// </summary>
    public List<JewelObj> GetRow(Vector2 pos, int type)
    {
        List<JewelObj> list = new List<JewelObj>();
        int x = (int)pos.x;
        int y = (int)pos.y;
        for (int i = x - 1; i >= 0 && IsSame(i, y, type); i--)
            list.Add(JewelSpawner.spawn.JewelGribScript[i, y]);
        for (int i = x + 1; i < 8 && IsSame(i, y, type); i++)
            list.Add(JewelSpawner.spawn.JewelGribScript[i, y]);
        if (list.Count < 2)
            list.Clear();
        return list;
    }

    public List<JewelObj> GetCollumn(Vector2 pos, int type)
    {
        List<JewelObj> list = new List<JewelObj>();
        int x = (int)pos.x;
        int y = (int)pos.y;
        for (int i = y - 1; i >= 0 && IsSame(x, i, type); i--)
            list.Add(JewelSpawner.spawn.JewelGribScript[x, i]);
        for (int i = y + 1; i < 8 && IsSame(x, i, type); i++)
            list.Add(JewelSpawner.spawn.JewelGribScript[x, i]);
        if (list.Count < 2)
            list.Clear();
        return list;
    }

    bool IsSame(int x, int y, int type)
    {
        JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
        return j != null && j != this && j.jewel.JewelType == type;
    }

    /// <summary>
    /// Press: this piece is selected and its feelers spread the selection over the connected
    /// pieces of the same type, one ring a frame.
    /// </summary>
    public void BlockClick()
    {
        setSelected(true);
    }

    public void setSelected(bool on)
    {
        if (isDestroyed || (on && Selected))
            return;
        Selected = on;
        transform.GetChild(1).gameObject.SetActive(on);
        Neighbors.Clear();
        if (on)
        {
            int x = (int)jewel.JewelPosition.x;
            int y = (int)jewel.JewelPosition.y;
            AddNeighbor(x - 1, y);
            AddNeighbor(x + 1, y);
            AddNeighbor(x, y - 1);
            AddNeighbor(x, y + 1);
            for (int i = 0; i < Neighbors.Count; i++)
            {
                if (!Neighbors[i].Neighbors.Contains(this))
                    Neighbors[i].Neighbors.Add(this);
            }
            GameController.action.FindChainEffect();
        }
        else
        {
            transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    void AddNeighbor(int x, int y)
    {
        if (x < 0 || x > 7 || y < 0 || y > 7)
            return;
        JewelObj j = JewelSpawner.spawn.JewelGribScript[x, y];
        if (j != null && j.Selected && j.jewel.JewelType == jewel.JewelType)
            Neighbors.Add(j);
    }

    /// <summary>
    /// The swap itself is moved by Ulti.MoveTo; the piece lets go of its selection.
    /// </summary>
    public void SetMoveAnimation(GameObject self)
    {
        setSelected(false);
    }

    /// <summary>
    /// Refused swap: a short push toward other and back to its own cell.
    /// </summary>
    public void SetBackAnimation(GameObject other)
    {
        StartCoroutine(BackAnimation(other.transform.localPosition));
    }

    IEnumerator BackAnimation(Vector3 other)
    {
        int id = ++moveId;
        Vector3 home = new Vector3(jewel.JewelPosition.x, jewel.JewelPosition.y, transform.localPosition.z);
        Vector3 far = new Vector3(home.x + (other.x - home.x) * 0.3f, home.y + (other.y - home.y) * 0.3f, home.z);
        float time = 0;
        while (moveId == id && time < 0.16f)
        {
            time += Time.deltaTime;
            float r = time < 0.08f ? time / 0.08f : (0.16f - time) / 0.08f;
            if (r < 0)
                r = 0;
            transform.localPosition = new Vector3(home.x + (far.x - home.x) * r, home.y + (far.y - home.y) * r, home.z);
            yield return null;
        }
        if (moveId == id)
            transform.localPosition = home;
    }

    #region 파괴
    /// <summary>
    /// Plain kill (swap lines, blasts, finish blocks): neighbour cells are hit.
    /// </summary>
    public void Destroy()
    {
        Kill(true);
    }

    /// <summary>
    /// Player chains and skill shots.
    /// </summary>
    public void Destroy2()
    {
        Kill(true);
    }

    /// <summary>
    /// Random thunder kill: the cells are hit by the thunder itself, not by this.
    /// </summary>
    public void Destroy3()
    {
        Kill(false);
    }

    /// <summary>
    /// Blasts and bonus chains: also breaks the cell effect under the piece.
    /// </summary>
    public void Destroy_Obstacle()
    {
        if (isDestroyed)
            return;
        CellObj c = MyCell();
        if (c != null && c.cell.CellEffect > 0)
            c.RemoveEffect();
        Kill(true);
    }

    public void Destroy_isRainbow()
    {
        Kill(true);
    }

    public void Destroy_SameBlock()
    {
        Kill(true);
    }

    /// <summary>
    /// The last swap with no move left: its lines go once the swap has been shown.
    /// </summary>
    public void DestroyDelay()
    {
        StartCoroutine(DestroyDelay_co());
    }

    IEnumerator DestroyDelay_co()
    {
        yield return new WaitForSeconds(0.2f);
        List<JewelObj> list = Ulti.ListPlus(GetCollumn(jewel.JewelPosition, jewel.JewelType), GetRow(jewel.JewelPosition, jewel.JewelType), this);
        foreach (JewelObj item in list)
            item.Destroy();
    }

    /// <summary>
    /// Bomb skill on this piece: the 3×3 around it.
    /// </summary>
    public void FindBombArea()
    {
        GameController.action.PDestroyBomb((int)jewel.JewelPosition.x, (int)jewel.JewelPosition.y);
    }

    /// <summary>
    /// Cro skill hit on this piece.
    /// </summary>
    public void CroSkillShot()
    {
        Destroy_Obstacle();
    }

    /// <summary>
    /// Unregisters the piece, hits the cells, counts the mission block, scores, fires the power
    /// and arms the refill. The egg is never destroyed by the board; WinChecker takes it.
    /// </summary>
    void Kill(bool hitCells)
    {
        if (isDestroyed || jewel.JewelType == (int)JewelType.STAR)
            return;
        isDestroyed = true;
        Selected = false;

        GameController gc = GameController.action;
        int x = (int)jewel.JewelPosition.x;
        int y = (int)jewel.JewelPosition.y;
        if (JewelSpawner.spawn.JewelGribScript[x, y] == this)
        {
            JewelSpawner.spawn.JewelGribScript[x, y] = null;
            JewelSpawner.spawn.JewelGrib[x, y] = null;
        }

        if (hitCells)
        {
            gc.CellRemoveEffect(x, y);
            CellObj c = MyCell();
            // 자기 칸의 장애물(CellType > 1)과 크리스탈은 위의 블록이 터질 때 깨진다.
            if (c != null && (c.cell.CellType > 1 || c.cell.CellEffect == (int)Cell.CellEffects.DONTDESTROY))
                c.RemoveEffect();
        }

        int type = jewel.isRainbow ? jewel.saveType : jewel.JewelType;
        if (jewel.JewelType == gc.MissionBlockType && (gc.missionType == (int)MissionType.BLOCK_MISSION || (gc.missionType >= 5 && gc.battleIngameType == (int)MissionType.BLOCK_MISSION)))
        {
            if (gc.hp_block > 0)
                gc.hp_block--;
            gc.isMissionBlockDestroy = true;
        }

        if (type >= 0 && type < 6)
            EffectSpawner.effect.AddBlockScore(type);

        if (jewel.JewelPower != 0)
            FirePower(x, y);

        gc.Dropjewel();
        Destroy(gameObject);
    }

    void FirePower(int x, int y)
    {
        GameController gc = GameController.action;
        switch (jewel.JewelPower)
        {
            case 1:
                gc.PDestroyRow(x, y);
                break;
            case 2:
                gc.PDestroyCollumn(x, y);
                break;
            case 3:
                gc.PDestroyBomb(x, y);
                break;
            case 4:
                gc.ChangeGravity();
                break;
            case 5:
                gc.PBoom(x, y);
                break;
            case 6:
                EffectSpawner.effect.AddChicken();
                SpawnController.spawnCon.isCouponBlock = false;
                break;
            case 11:
                gc.PDestroyCross(x, y);
                break;
            case (int)JewelSkill.CHAIN2:
                gc.PDestroyXcross(x, y);
                break;
            case (int)JewelSkill.CHAIN3:
                gc.PDestroySuperBomb_55(x, y);
                break;
            case (int)JewelSkill.CHAIN4:
                gc.PDestroySuperBomb_77(x, y);
                break;
            case (int)JewelSkill.CHAIN5:
                gc.PDestroySuperBomb_88(x, y);
                break;
        }
    }

    /// <summary>
    /// Reshuffle: the piece leaves the board without scoring; Respawn fills its cell.
    /// </summary>
    public void JewelDisable()
    {
        if (isDestroyed)
            return;
        isDestroyed = true;
        Selected = false;
        int x = (int)jewel.JewelPosition.x;
        int y = (int)jewel.JewelPosition.y;
        if (JewelSpawner.spawn.JewelGribScript[x, y] == this)
        {
            JewelSpawner.spawn.JewelGribScript[x, y] = null;
            JewelSpawner.spawn.JewelGrib[x, y] = null;
        }
        Destroy(gameObject);
    }
    #endregion

    #region 모양
    /// <summary>
    /// Dark-jo attack: the piece is drawn dark until BackToBlock.
    /// </summary>
    public void BlackBlock()
    {
        saveColor = render.color;
        render.color = new Color(0.1f, 0.1f, 0.1f, 1f);
    }

    public void BackToBlock()
    {
        render.color = saveColor;
    }

    public void BlockColorChange(int type)
    {
        jewel.JewelType = type;
        jewel.isRainbow = false;
        render.sprite = JewelSpawner.spawn.JewelSprite[type];
    }

    /// <summary>
    /// A piece in a lock cell (CellEffect 6) is locked: it becomes CINNUMON, keeps its colour in
    /// saveType and no longer moves. Breaking the lock gives the colour back (CellObj).
    /// Pieces only passing over the cell are not locked.
    /// </summary>
    public void ChangeBlcokType(int currentType)
    {
        CellObj c = MyCell();
        if (c == null || c.cell.CellEffect != (int)Cell.CellEffects.LOCK || currentType >= (int)JewelType.RAINBOW)
            return;
        jewel.saveType = currentType;
        jewel.JewelType = (int)JewelType.CINNUMON;
        render.sprite = JewelSpawner.spawn.JewelSprite[(int)JewelType.CINNUMON];
    }

    public void RemoveCellEffect()
    {
        CellObj c = MyCell();
        if (c != null && c.cell.CellEffect > 0)
            c.RemoveEffect();
    }
    #endregion

    #region 중력
    // 1: -y, 2: +y, 3: -x, 4: +x. 구멍, 박스, 다른 블록 앞에서 멈춘다.
    public void getNewPosition1()
    {
        Fall(0, -1);
    }

    public void getNewPosition2()
    {
        Fall(0, 1);
    }

    public void getNewPosition3()
    {
        Fall(-1, 0);
    }

    public void getNewPosition4()
    {
        Fall(1, 0);
    }

    void Fall(int dx, int dy)
    {
        if (isDestroyed || jewel.JewelType == (int)JewelType.CINNUMON)
            return;
        int x = (int)jewel.JewelPosition.x;
        int y = (int)jewel.JewelPosition.y;
        int nx = x;
        int ny = y;
        while (true)
        {
            int tx = nx + dx;
            int ty = ny + dy;
            if (tx < 0 || tx > 7 || ty < 0 || ty > 7)
                break;
            CellObj c = GribManager.cell.GribCellObj[tx, ty];
            if (c == null || c.cell.isBox || GribManager.cell.Map[tx, ty] == 0 || JewelSpawner.spawn.JewelGribScript[tx, ty] != null)
                break;
            nx = tx;
            ny = ty;
        }
        if (nx == x && ny == y)
            return;

        JewelSpawner.spawn.JewelGribScript[x, y] = null;
        JewelSpawner.spawn.JewelGrib[x, y] = null;
        JewelSpawner.spawn.JewelGribScript[nx, ny] = this;
        JewelSpawner.spawn.JewelGrib[nx, ny] = gameObject;
        jewel.JewelPosition = new Vector2(nx, ny);
        if (Selected)
            setSelected(false);

        Vector2 target = new Vector2(nx, ny);
        float speed = GameController.DROP_SPEED;
        if (dy < 0)
            StartCoroutine(Ulti.IEDrop1(gameObject, target, speed));
        else if (dy > 0)
            StartCoroutine(Ulti.IEDrop2(gameObject, target, speed));
        else if (dx < 0)
            StartCoroutine(Ulti.IEDrop3(gameObject, target, speed));
        else
            StartCoroutine(Ulti.IEDrop4(gameObject, target, speed));
    }

    /// <summary>
    /// End of a drop (Ulti.IEDrop*). The egg asks whether it reached the rescue line.
    /// </summary>
    internal void Landed()
    {
        if (GameController.action.JewelStar == this)
            GameController.action.WinChecker();
    }
    #endregion

    CellObj MyCell()
    {
        return GribManager.cell.GribCellObj[(int)jewel.JewelPosition.x, (int)jewel.JewelPosition.y];
    }
}
