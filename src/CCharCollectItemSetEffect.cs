/*
 * Fills a two-row collection set-effect display for one character. pCharId picks which
 * collect-skill set to read from CGamePlayerMgr, and that set's two effects supply the description
 * text and the image paths. mpTextEffectIndex then decides which rows are shown as active. Assign
 * the fields before calling Create. Each call builds new strings and overwrites the texts and
 * sprites, so calling it again after mpTextEffectIndex changes refreshes the display.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CCharCollectItemSetEffect : MonoBehaviour
{
	public int mpTextEffectIndex = 0;	//몇 셋먼트인지 확인하는 인덱스 On/Off를 위함
	public Text[] effectText;			//0번은 무조건 2세트, 1번을 4세트
	public GameObject[] mpItemisActive;	//각 아이템 컬렉션셋효과
	public int pCharId;	// 캐릭터ID
	public int[] mpSet;
	/// <summary>
	/// Index 0 gets the image of the 2-set effect and index 1 the image of the 4-set effect,
	/// matching the order of effectText.
	/// </summary>
	public Image[] mpEffectImage;

	/// <summary>
	/// 컬렉션 스킬 생성
	/// </summary>
	public void Create()
	{
		// Each builder starts with a fixed prefix. The two labels get an effect description
		// appended. The two path builders get the effect type appended, which gives a Resources
		// path such as Images/SetEffect/ plus the type, with _off added for an inactive row.
		StringBuilder tphase2Stb = new StringBuilder("2세트 - ");
		StringBuilder tphase4Stb = new StringBuilder("4세트 - ");
		StringBuilder tpStrbimage = new StringBuilder("Images/SetEffect/");
		StringBuilder tpStrbimage2 = new StringBuilder("Images/SetEffect/");

		// The set key is pCharId minus 1001, so 1002 gives 1 and 1010 gives 9. skillEffectId1
		// feeds the 2-set row and skillEffectId2 feeds the 4-set row. Any other pCharId matches no
		// branch, so the labels keep only their prefixes and the image paths stop at the folder.
		if (pCharId == 1002)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[1].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[1].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[1].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[1].skillEffectId2].type);
		}
		else if (pCharId == 1003)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[2].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[2].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[2].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[2].skillEffectId2].type);
		}

		else if (pCharId == 1004)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[3].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[3].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[3].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[3].skillEffectId2].type);
		}
		else if (pCharId == 1005)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[4].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[4].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[4].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[4].skillEffectId2].type);
		}
		else if (pCharId == 1006)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[5].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[5].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[5].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[5].skillEffectId2].type);
		}
		else if (pCharId == 1007)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[6].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[6].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[6].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[6].skillEffectId2].type);
		}
		else if (pCharId == 1008)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[7].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[7].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[7].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[7].skillEffectId2].type);
		}
		else if (pCharId == 1009)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[8].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[8].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[8].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[8].skillEffectId2].type);
		}
		else if (pCharId == 1010)
		{
			tphase2Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[9].skillEffectId1].desc);
			tphase4Stb.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[9].skillEffectId2].desc);
			tpStrbimage.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[9].skillEffectId1].type);
			tpStrbimage2.Append(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[9].skillEffectId2].type);
		}

		// These two logs read set keys 1 and 9 whatever pCharId is, so those entries are looked up
		// on every call.
		Debug.Log(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[1].skillEffectId1].type);
		Debug.Log(CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[9].skillEffectId2].type);

		// The label builders are finished once their text is assigned. The image builders stay in
		// use below, because the branch decides whether _off is appended before loading.
		effectText[0].text = tphase2Stb.ToString();
		tphase2Stb = null;
		effectText[1].text = tphase4Stb.ToString();
		tphase4Stb = null;

		// Both rows start grey, and every branch below sets both colours again.
		effectText[0].color = Color.grey;
		effectText[1].color = Color.grey;

		// For example, index 3 lights only the 2-set row and loads the first image plain and the
		// second with _off. Index 5 lights both rows with plain images. Index 0, 1 or any negative
		// value greys both rows and loads both _off images.
		if (mpTextEffectIndex >= 2 && mpTextEffectIndex < 4) {
			effectText[0].color = Color.green;
			effectText[1].color = Color.grey;
			mpEffectImage[0].sprite = Resources.Load<Sprite>(tpStrbimage.ToString());
			tpStrbimage2.Append("_off");
			mpEffectImage[1].sprite = Resources.Load<Sprite>(tpStrbimage2.ToString());
		}
		else if (mpTextEffectIndex >= 4)
		{
			effectText[0].color = Color.green;
			effectText[1].color = Color.green;
			mpEffectImage[0].sprite = Resources.Load<Sprite>(tpStrbimage.ToString());
			mpEffectImage[1].sprite = Resources.Load<Sprite>(tpStrbimage2.ToString());
		}
		else {
			effectText[0].color = Color.grey;
			effectText[1].color = Color.grey;
			// The suffix follows the type name, so an inactive sprite sits in the same folder
			// under the type name plus _off.
			tpStrbimage.Append("_off");
			mpEffectImage[0].sprite = Resources.Load<Sprite>(tpStrbimage.ToString());
			tpStrbimage2.Append("_off");
			mpEffectImage[1].sprite = Resources.Load<Sprite>(tpStrbimage2.ToString());
		}
	}

}
