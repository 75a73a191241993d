/*
 * Shows one of several monster sprites; index must lie within mpMonsterSprites or the array access
 * throws.
 */
using UnityEngine;

public class CMegaStageMonster : MonoBehaviour
{
    public Sprite[] mpMonsterSprites;
    public SpriteRenderer mpMonsterRender;

    public void SetMonster(int index)
    {
        mpMonsterRender.sprite = mpMonsterSprites[index];
    }
}
