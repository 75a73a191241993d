using System.Collections;
using UnityEngine;

/// <summary>
/// One board cell (prefab Resources/Prefabs/Cell.prefab), in GribManager.cell.GribCellObj at
/// cell.CellPosition. Layers, outer first: the effect (CellEffect: 6 lock, 7 crystal), then the
/// obstacle (CellType 2-4, CellCrushCount hits; 4 is a box that holds no piece).
/// Child 0 is the lock trigger (blockLockCollider), active while the cell is locked.
/// </summary>
public class CellObj : MonoBehaviour
{
    public Cell cell;

    /// <summary>
    /// One hit: the effect goes first, then the obstacle loses one crush count. A cleared obstacle
    /// makes a plain cell and counts for the obstacle mission (CellNotEmpty).
    /// </summary>
    public void RemoveEffect()
    {
        if (cell.CellEffect > 0)
        {
            int effect = cell.CellEffect;
            cell.CellEffect = (int)Cell.CellEffects.NONE;
            if (effect == (int)Cell.CellEffects.LOCK)
            {
                transform.GetChild(0).gameObject.SetActive(false);
                JewelObj j = JewelSpawner.spawn.JewelGribScript[(int)cell.CellPosition.x, (int)cell.CellPosition.y];
                if (j != null && j.jewel.JewelType == (int)JewelObj.JewelType.CINNUMON)
                    j.BlockColorChange(j.jewel.saveType);
            }
            else if (effect == (int)Cell.CellEffects.DONTDESTROY)
            {
                GribManager.cell.CrystalBroken();
            }
            return;
        }

        if (cell.CellType > 1)
        {
            cell.CellCrushCount--;
            if (cell.CellCrushCount <= 0)
            {
                cell.CellType = 1;
                cell.isBox = false;
                if (GameController.action.CellNotEmpty > 0)
                    GameController.action.CellNotEmpty--;
                GameController.action.isDestroyCell = true;
                EffectSpawner.effect.MonsterHPset();
            }
        }
    }

    /// <summary>
    /// The same hit after the thunder has struck (0.3 s).
    /// </summary>
    public void RemoveEffectDelay()
    {
        StartCoroutine(RemoveEffectDelay_co());
    }

    IEnumerator RemoveEffectDelay_co()
    {
        yield return new WaitForSeconds(0.3f);
        RemoveEffect();
    }
}
