using System.Collections;
using UnityEngine;

/// <summary>
/// Makes the pieces and holds the piece grids, indexed [x, y] with y = 0 the bottom row.
/// A new piece is a copy of Resources/Prefabs/Jewel.prefab under GameController.jewels, at local
/// position (x, y). JewelSprite[type] is the look of each piece type (Resources/Jewel/&lt;type&gt;).
/// </summary>
public class JewelSpawner : MonoBehaviour
{
    public static JewelSpawner spawn;

    public enum GRID { X = 8, Y = 8 }

    public JewelObj[,] JewelGribScript = new JewelObj[8, 8];
    public GameObject[,] JewelGrib = new GameObject[8, 8];

    public Sprite[] JewelSprite;

    public GameObject mpGrib;

    public int blockflow = 1;

    // 네이비 스킬: 터치로 생긴 빈칸은 반쯤 loveJewel 색으로 채운다.
    public bool isTouched;
    public bool isLoveSkill;
    public int loveJewel;

    GameObject JewelObject;

    // 일반 색 0~5
    const int COLOR_COUNT = 6;

    void Awake()
    {
        spawn = this;
        JewelObject = Resources.Load<GameObject>("Prefabs/Jewel");
        JewelSprite = new Sprite[(int)JewelObj.JewelType.STAR + 1];
        for (int i = 0; i < JewelSprite.Length; i++)
        {
            JewelSprite[i] = Resources.Load<Sprite>("Jewel/" + i);
        }
    }

    /// <summary>
    /// A new plain piece registered at [x, y], placed there and not drawn yet: the caller moves
    /// it off the board and turns render on.
    /// </summary>
    public JewelObj JewelInstantiate(int x, int y)
    {
        GameObject go = Instantiate<GameObject>(JewelObject, GameController.action.jewels.transform);
        JewelObj jo = go.GetComponent<JewelObj>();
        jo.jewel = new Jewel();
        jo.Neighbors = new System.Collections.Generic.List<JewelObj>();

        int type = Random.Range(0, COLOR_COUNT);
        if (isLoveSkill && isTouched && Random.Range(0, 2) == 0)
            type = loveJewel;

        jo.jewel.JewelType = type;
        jo.jewel.JewelPosition = new Vector2(x, y);
        jo.render.sprite = JewelSprite[type];
        jo.render.enabled = false;
        go.transform.localPosition = new Vector3(x, y, 0);

        JewelGribScript[x, y] = jo;
        JewelGrib[x, y] = go;
        return jo;
    }

    /// <summary>
    /// After ReSpawnGrib took the plain pieces away: new pieces for every empty cell, redrawn until
    /// the board has a move, then input and the refill come back.
    /// </summary>
    public IEnumerator Respawn()
    {
        for (int tries = 0; tries < 20; tries++)
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    CellObj c = GribManager.cell.GribCellObj[x, y];
                    if (c == null || c.cell.isBox || GribManager.cell.Map[x, y] == 0 || JewelGribScript[x, y] != null)
                        continue;
                    JewelObj jo = JewelInstantiate(x, y);
                    jo.render.enabled = true;
                }
            }
            if (Supporter.sp.isNoMoreMove())
                break;
            // 움직일 수 있는 곳이 없으면 일반 블록만 다시 칠한다.
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    JewelObj jo = JewelGribScript[x, y];
                    if (jo != null && !jo.isJewelPower && jo.jewel.JewelType < (int)JewelObj.JewelType.RAINBOW)
                        jo.BlockColorChange(Random.Range(0, COLOR_COUNT));
                }
            }
        }
        yield return new WaitForSeconds(0.5f);

        Timer.timer.Nomove.SetActive(false);
        Timer.timer.NoSelect.SetActive(false);
        SpawnController.spawnCon.isDropJewel = true;
        GameController.action.Dropjewel();
    }

    /// <summary>
    /// The piece at pos becomes the egg (STAR). WinChecker takes it at the rescue line.
    /// </summary>
    public void SpawnStar(Vector2 pos)
    {
        JewelObj jo = JewelGribScript[(int)pos.x, (int)pos.y];
        jo.setSelected(false);
        jo.jewel.JewelType = (int)JewelObj.JewelType.STAR;
        jo.jewel.JewelPower = 0;
        jo.jewel.isRainbow = false;
        jo.isJewelPower = true;
        jo.render.sprite = JewelSprite[(int)JewelObj.JewelType.STAR];
        GameController.action.JewelStar = jo;
    }
}
