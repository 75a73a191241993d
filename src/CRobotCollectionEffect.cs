/*
 * Fills a panel of five set-bonus tiers, each with a label and an icon, from a collected-parts
 * count that another component writes into mpTextEffectIndex before calling Create. Each tier's
 * label and icon name come from one skill-set entry, keyed 10, whose five effect ids select rows
 * in the effect table. The count decides how many tiers, from the first, show as reached with
 * green text and a plain icon; the rest keep their default text colour and get an icon whose name
 * ends in "_off". The panel is hidden rather than destroyed on close, so colours captured on the
 * first call survive later reopenings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CRobotCollectionEffect : MonoBehaviour {


	public int robotId;

	/// <summary>
	/// Collected-parts count that selects the branch in Create;
	/// CRobotCollectionItem.OnClick_SetEffectOpen assigns it just before calling Create, so it must
	/// be set before each Create call.
	/// </summary>
	public int mpTextEffectIndex;

	public Image[] effectSetImagesback;

	/// <summary>
	/// Icon image per tier, indexed 0 to 4 in the same order as effectText; Create writes all five
	/// slots in every branch, so the array needs at least five entries.
	/// </summary>
	public Image[] effectItems;

	/// <summary>
	/// Label per tier, indexed 0 to 4 from the 2-set label up to the 10-set label; Create reads and
	/// writes all five, so fewer entries would fail when indexing.
	/// </summary>
	public Text[] effectText;

	/// <summary>
	/// Colours the labels had before Create first ran, one per effectText entry, kept so later
	/// calls can undo earlier greens.
	/// </summary>
	private Color[] mDefaultTextColors;


	/// <summary>
	/// Each branch covers a pair of counts and lights every tier at or below it. For example, a
	/// count of 7 falls in the 6-to-7 branch: slots 0, 1 and 2 turn green with lit icons, and slots
	/// 3 and 4 load the "_off" icon. A count above 10 matches no branch and only restores the
	/// text colours. Every text first returns to the colour it had on the first call, then reached
	/// tiers turn green.
	/// </summary>
	public void Create()
	{
		// The capture happens only once, while the field is still null, so it records the
		// inspector colours before any branch has turned a label green.
		if(mDefaultTextColors == null)
		{
			mDefaultTextColors = new Color[effectText.Length];
			for(int i = 0; i < effectText.Length; i++)
				mDefaultTextColors[i] = effectText[i].color;
		}
		// Resetting every label before the branch matters when the count drops between calls:
		// after a call with 10, a call with 3 would otherwise leave labels 1 to 4 green.
		for(int i = 0; i < effectText.Length; i++)
			effectText[i].color = mDefaultTextColors[i];

		// Counts 2 and 3 reach only the first tier, so only label 0 turns green and only icon 0
		// loads without the "_off" suffix.
		if(mpTextEffectIndex > 1  &&  mpTextEffectIndex < 4)
		{
			effectText[0].color = Color.green;
			// The label text is the tier prefix plus the desc of the effect row whose id is
			// skillEffectId1 of set entry 10; the other labels use skillEffectId2 to
			// skillEffectId5 in order.
			effectText[0].text = "2세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].desc;

			// Icons are loaded by path: "Images/SetEffect/" plus the effect's type, which
			// Resources.Load resolves under a Resources folder; a path with no matching asset
			// returns null.
			StringBuilder pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].type);
			effectItems[0].sprite = Resources.Load<Sprite>(pathEffect.ToString());


			effectText[1].text = "4세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].type);
			// Appending "_off" picks the dimmed variant of the same icon name, used for every tier
			// the count has not reached.
			pathEffect.Append ("_off");
			effectItems[1].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[2].text = "6세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].type);
			pathEffect.Append ("_off");
			effectItems[2].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[3].text = "8세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].type);
			pathEffect.Append ("_off");
			effectItems[3].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[4].text = "10세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].type);
			pathEffect.Append ("_off");
			effectItems[4].sprite = Resources.Load<Sprite>(pathEffect.ToString());

		}
		else if(mpTextEffectIndex > 3  &&  mpTextEffectIndex < 6)
		{
			effectText[0].color = Color.green;
			effectText[1].color = Color.green;
			effectText[0].text = "2세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].desc;

			StringBuilder pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].type);
			effectItems[0].sprite = Resources.Load<Sprite>(pathEffect.ToString());


			effectText[1].text = "4세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].type);
			// Tier 1 counts as reached here, so no "_off" suffix is added.
			effectItems[1].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[2].text = "6세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].type);
			pathEffect.Append ("_off");
			effectItems[2].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[3].text = "8세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].type);
			pathEffect.Append ("_off");
			effectItems[3].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[4].text = "10세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].type);
			pathEffect.Append ("_off");
			effectItems[4].sprite = Resources.Load<Sprite>(pathEffect.ToString());
		}
		else if(mpTextEffectIndex > 5  &&  mpTextEffectIndex < 8)
		{
			effectText[0].color = Color.green;
			effectText[1].color = Color.green;
			effectText[2].color = Color.green;
			effectText[0].text = "2세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].desc;

			StringBuilder pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].type);
			effectItems[0].sprite = Resources.Load<Sprite>(pathEffect.ToString());


			effectText[1].text = "4세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].type);
			effectItems[1].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[2].text = "6세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].type);
			effectItems[2].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[3].text = "8세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].type);
			pathEffect.Append ("_off");
			effectItems[3].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[4].text = "10세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].type);
			pathEffect.Append ("_off");
			effectItems[4].sprite = Resources.Load<Sprite>(pathEffect.ToString());
		}
		else if(mpTextEffectIndex > 7  &&  mpTextEffectIndex < 10)
		{
			effectText[0].color = Color.green;
			effectText[1].color = Color.green;
			effectText[2].color = Color.green;
			effectText[3].color = Color.green;
			effectText[0].text = "2세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].desc;

			StringBuilder pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].type);
			effectItems[0].sprite = Resources.Load<Sprite>(pathEffect.ToString());


			effectText[1].text = "4세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].type);
			effectItems[1].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[2].text = "6세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].type);
			effectItems[2].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[3].text = "8세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].type);
			effectItems[3].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[4].text = "10세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].type);
			pathEffect.Append ("_off");
			effectItems[4].sprite = Resources.Load<Sprite>(pathEffect.ToString());
		}
		else if(mpTextEffectIndex > 9  &&  mpTextEffectIndex < 11)
		{
			effectText[0].color = Color.green;
			effectText[1].color = Color.green;
			effectText[2].color = Color.green;
			effectText[3].color = Color.green;
			effectText[4].color = Color.green;
			effectText[0].text = "2세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].desc;

			StringBuilder pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].type);
			effectItems[0].sprite = Resources.Load<Sprite>(pathEffect.ToString());


			effectText[1].text = "4세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].type);
			effectItems[1].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[2].text = "6세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].type);
			effectItems[2].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[3].text = "8세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].type);
			effectItems[3].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[4].text = "10세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].type);
			effectItems[4].sprite = Resources.Load<Sprite>(pathEffect.ToString());
		}

		else if(mpTextEffectIndex < 2)
		{
			effectText[0].text = "2세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].desc;

			StringBuilder pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId1].type);
			pathEffect.Append ("_off");
			effectItems[0].sprite = Resources.Load<Sprite>(pathEffect.ToString());


			effectText[1].text = "4세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId2].type);
			pathEffect.Append ("_off");
			effectItems[1].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[2].text = "6세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId3].type);
			pathEffect.Append ("_off");
			effectItems[2].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[3].text = "8세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId4].type);
			pathEffect.Append ("_off");
			effectItems[3].sprite = Resources.Load<Sprite>(pathEffect.ToString());

			effectText[4].text = "10세트 - " + CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].desc;
			pathEffect = new StringBuilder ("Images/SetEffect/");
			pathEffect.Append (CGamePlayerMgr.GetInst().mDICCollectSkillEffectsInfo[CGamePlayerMgr.GetInst().mDICCollectSkillSetInfo[10].skillEffectId5].type);
			pathEffect.Append ("_off");
			effectItems[4].sprite = Resources.Load<Sprite>(pathEffect.ToString());
		}
 

		
		
	}

	/// <summary>
	/// Deactivating keeps the component and its captured default colours, so reopening the panel
	/// and calling Create again restores the same colours.
	/// </summary>
	public void OnClick_Close()
	{
		this.gameObject.SetActive(false);
	}


}
