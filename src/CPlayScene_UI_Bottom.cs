/*
 * Fills the four skill slots of the play-scene bottom bar once, from the stored server answer that
 * matches the current event type. Create gathers the slot components and then takes one branch.
 * NONE reads the four login skills. NORMAL, INTERACTION, BATTLE and MEGASTAGE instead split a
 * comma-separated skill string, put each even-position entry into the next slot and give the
 * remaining slots id 0. RefreshSkillCount later re-reads all four counts, so it depends on Create
 * having given every slot a skill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Bottom bar of the play scene: four skill slots plus the Dralelor slot, filled once from the server
/// answer that matches the current event type.
/// </summary>
public class CPlayScene_UI_Bottom : MonoBehaviour
{
    /// <summary>
    /// Filled by Create from the child components; Create and RefreshSkillCount index it 0 to 3, so
    /// at least four slots must be found under this object.
    /// </summary>
    public CSkill_InGame[] mpSkill_InGameArray;
    /// <summary>
    /// Found by Create, but set up through SetDralelorSkill only in the NONE and MEGASTAGE
    /// branches.
    /// </summary>
    public CSkill_InGame_Dralelor mpSkill_InGame_Dralelor;
    /// <summary>
    /// Set by SetPlayScene_UI_BottomMold; Create reads the Dralelor slider through it, so it must
    /// be assigned before Create runs.
    /// </summary>
    public CPlayScene_UI_BottomMold mpPlayScene_UI_BottomMold;   

    public void Create()
    {
        // GetComponentsInChildren searches this object and its children depth-first and by default
        // skips inactive ones, so hierarchy order decides which slot becomes index 0.
        mpSkill_InGameArray = gameObject.GetComponentsInChildren<CSkill_InGame>();
        mpSkill_InGame_Dralelor = gameObject.GetComponentInChildren<CSkill_InGame_Dralelor>();

        // This tests GameController's isMegaStage flag, which is separate from the mEventType
        // checks below. The slider is reached through the mold, whose mpPlayScene_UI_Bottom points
        // back to this bar once the mold's Create has linked them.
        if (GameController.action.isMegaStage)
        {
            mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom
                .mpDralelorSlider.maxValue = 250;
        }

        // Only NONE and MEGASTAGE set up the Dralelor slot. In the other modes it is never given its
        // bottom bar or index.
        if (CGamePlayerMgr.GetInst().mEventType == CEventState.NONE)
        {
            SetDralelorSkill();

            // Each slot gets the same sequence: link back to this bar, Create to fetch its Image
            // (the setter writes the sprite into it), index, skill id from the login answer, count
            // text, then sprite.
            mpSkill_InGameArray[0].SetPlayScene_UI_Bottom(this);
            mpSkill_InGameArray[0].Create();
            // mIndex is assigned only in this branch; the event branches leave each slot's mIndex
            // unchanged.
            mpSkill_InGameArray[0].mIndex = 0;
            mpSkill_InGameArray[0].SetSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1);
            mpSkill_InGameArray[0].SetSkillCountText();
            // SetKillImg sets the sprite a second time, branching on mpSkill.mId rather than the
            // id passed to SetSkill; none of the event branches call it.
            mpSkill_InGameArray[0].SetKillImg();

            mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
            mpSkill_InGameArray[1].Create();
            mpSkill_InGameArray[1].mIndex = 1;
            mpSkill_InGameArray[1].SetSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2);
            mpSkill_InGameArray[1].SetSkillCountText();
            mpSkill_InGameArray[1].SetKillImg();

            mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
            mpSkill_InGameArray[2].Create();
            mpSkill_InGameArray[2].mIndex = 2;
            mpSkill_InGameArray[2].SetSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3);
            mpSkill_InGameArray[2].SetSkillCountText();
            mpSkill_InGameArray[2].SetKillImg();

            mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
            mpSkill_InGameArray[3].Create();
            mpSkill_InGameArray[3].mIndex = 3;
            mpSkill_InGameArray[3].SetSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4);
            mpSkill_InGameArray[3].SetSkillCountText();
            mpSkill_InGameArray[3].SetKillImg();
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.NORMAL)
        {
            // Only NORMAL and MEGASTAGE swap the bar's background sprite; INTERACTION and BATTLE
            // keep whatever the Image already shows.
            gameObject.GetComponent<Image>().sprite = e_bottom_sprite;

            // The empty check is needed: splitting an empty string yields one empty entry, and
            // Int32.Parse on it would throw a FormatException.
            if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.skill
                != string.Empty)
            {
                // Entries are read in pairs: only even positions become slot ids and the entry
                // after each is skipped. For "2001,3,2005,1" the split gives four entries, slot 0
                // gets 2001 and slot 1 gets 2005.
                string[] t_array
                    = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.skill
                        .Split(new char[] { ',' });

                // j is the next slot to fill; after the loop it equals half the entry count
                // rounded up, so eight entries fill slots 0 to 3.
                int j = 0;
                for (int i = 0; i < t_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        mpSkill_InGameArray[j].SetPlayScene_UI_Bottom(this);
                        mpSkill_InGameArray[j].Create();
                        mpSkill_InGameArray[j].SetEventSkill(Int32.Parse(t_array[i]));
                        mpSkill_InGameArray[j].SetSkillCountText();
                        j++;
                    }
                }

                // The length tests pad the slots the loop did not reach with id 0: under four
                // entries slots 1 to 3, under six slots 2 and 3, under eight slot 3. With an odd
                // count such as 3, the loop fills slots 0 and 1, and this branch then sets slot 1
                // back to 0.
                if (t_array.Length < 4)
                {
                    mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[1].Create();
                    mpSkill_InGameArray[1].SetEventSkill(0);
                    mpSkill_InGameArray[1].SetSkillCountText();

                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetEventSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 6)
                {
                    // Reached with four or five entries; with five, the loop also filled slot 2,
                    // which is set to 0 here.
                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetEventSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 8)
                {
                    // Reached with six or seven entries; eight or more entries leave every slot as
                    // the loop set it.
                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
            }
            else
            {
                // An empty skill string gives all four slots id 0, which the setter turns into an
                // empty slot.
                mpSkill_InGameArray[0].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[0].Create();
                mpSkill_InGameArray[0].SetEventSkill(0);
                mpSkill_InGameArray[0].SetSkillCountText();

                mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[1].Create();
                mpSkill_InGameArray[1].SetEventSkill(0);
                mpSkill_InGameArray[1].SetSkillCountText();

                mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[2].Create();
                mpSkill_InGameArray[2].SetEventSkill(0);
                mpSkill_InGameArray[2].SetSkillCountText();

                mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[3].Create();
                mpSkill_InGameArray[3].SetEventSkill(0);
                mpSkill_InGameArray[3].SetSkillCountText();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.INTERACTION)
        {
            // INTERACTION reads the network stage answer and follows the NORMAL layout, but uses
            // SetBattleEventSkill and leaves the background sprite alone.
            if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill 
                != string.Empty)
            {
                string[] t_array
                    = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill
                        .Split(new char[] { ',' });
                Debug.Log("tSkill" + CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill);

                // Same pairing as the NORMAL branch: for "2006,1" slot 0 gets 2006 and the padding
                // below sets slots 1 to 3 to 0.
                int j = 0;
                for (int i = 0; i < t_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        mpSkill_InGameArray[j].SetPlayScene_UI_Bottom(this);
                        mpSkill_InGameArray[j].Create();
                        mpSkill_InGameArray[j].SetBattleEventSkill(Int32.Parse(t_array[i]));
                        mpSkill_InGameArray[j].SetSkillCountText();
                        j++;
                    }
                }

                // Padding uses SetBattleEventSkill(0), which takes that setter's below-2000 path
                // and leaves the count text empty.
                if (t_array.Length < 4)
                {
                    mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[1].Create();
                    mpSkill_InGameArray[1].SetBattleEventSkill(0);
                    mpSkill_InGameArray[1].SetSkillCountText();

                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetBattleEventSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetBattleEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 6)
                {
                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetBattleEventSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetBattleEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 8)
                {
                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetBattleEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
            }
            else
            {
                mpSkill_InGameArray[0].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[0].Create();
                mpSkill_InGameArray[0].SetBattleEventSkill(0);
                mpSkill_InGameArray[0].SetSkillCountText();

                mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[1].Create();
                mpSkill_InGameArray[1].SetBattleEventSkill(0);
                mpSkill_InGameArray[1].SetSkillCountText();

                mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[2].Create();
                mpSkill_InGameArray[2].SetBattleEventSkill(0);
                mpSkill_InGameArray[2].SetSkillCountText();

                mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[3].Create();
                mpSkill_InGameArray[3].SetBattleEventSkill(0);
                mpSkill_InGameArray[3].SetSkillCountText();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.BATTLE)
        {
            // BATTLE repeats the INTERACTION steps on the same answer field; only the logging line
            // differs.
            if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill
                != string.Empty)
            {
                string[] t_array
                    = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill
                        .Split(new char[] { ',' });

                int j = 0;
                for (int i = 0; i < t_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        mpSkill_InGameArray[j].SetPlayScene_UI_Bottom(this);
                        mpSkill_InGameArray[j].Create();
                        // Every parsed id of 2000 or more must be a key of the battle event skill
                        // table that SetBattleEventSkill reads.
                        mpSkill_InGameArray[j].SetBattleEventSkill(Int32.Parse(t_array[i]));
                        mpSkill_InGameArray[j].SetSkillCountText();
                        j++;
                    }
                }

                if (t_array.Length < 4)
                {
                    mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[1].Create();
                    mpSkill_InGameArray[1].SetBattleEventSkill(0);
                    mpSkill_InGameArray[1].SetSkillCountText();

                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetBattleEventSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetBattleEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 6)
                {
                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetBattleEventSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetBattleEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 8)
                {
                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetBattleEventSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
            }
            else
            {
                // With no skill string, all four slots are padded with id 0 through the battle
                // setter.
                mpSkill_InGameArray[0].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[0].Create();
                mpSkill_InGameArray[0].SetBattleEventSkill(0);
                mpSkill_InGameArray[0].SetSkillCountText();

                mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[1].Create();
                mpSkill_InGameArray[1].SetBattleEventSkill(0);
                mpSkill_InGameArray[1].SetSkillCountText();

                mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[2].Create();
                mpSkill_InGameArray[2].SetBattleEventSkill(0);
                mpSkill_InGameArray[2].SetSkillCountText();

                mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[3].Create();
                mpSkill_InGameArray[3].SetBattleEventSkill(0);
                mpSkill_InGameArray[3].SetSkillCountText();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.MEGASTAGE)
        {
            // The Dralelor slot is set up here before the background swap and the regular slots.
            SetDralelorSkill();

            gameObject.GetComponent<Image>().sprite = m_bottom_sprite;
            // SetNativeSize resizes the RectTransform to the new sprite's pixel size, which the
            // NORMAL branch does not do.
            gameObject.GetComponent<Image>().SetNativeSize();

            // Only the first area's skill string is read; areaList needs at least one entry or the
            // index throws.
            if (CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].skill != string.Empty)
            {
                string[] t_array
                    = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].skill
                        .Split(new char[] { ',' });

                int j = 0;
                for (int i = 0; i < t_array.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        mpSkill_InGameArray[j].SetPlayScene_UI_Bottom(this);
                        mpSkill_InGameArray[j].Create();
                        // SetMegaStageSkill looks ids of 2000 or more up in the mega-stage skill
                        // table, so each parsed id must be a key there.
                        mpSkill_InGameArray[j].SetMegaStageSkill(Int32.Parse(t_array[i]));
                        mpSkill_InGameArray[j].SetSkillCountText();
                        j++;
                    }
                }

                // Padding follows the same length rules as the other event branches, using
                // SetMegaStageSkill(0).
                if (t_array.Length < 4)
                {
                    mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[1].Create();
                    mpSkill_InGameArray[1].SetMegaStageSkill(0);
                    mpSkill_InGameArray[1].SetSkillCountText();

                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetMegaStageSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetMegaStageSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 6)
                {
                    mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[2].Create();
                    mpSkill_InGameArray[2].SetMegaStageSkill(0);
                    mpSkill_InGameArray[2].SetSkillCountText();

                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetMegaStageSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
                else if (t_array.Length < 8)
                {
                    mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                    mpSkill_InGameArray[3].Create();
                    mpSkill_InGameArray[3].SetMegaStageSkill(0);
                    mpSkill_InGameArray[3].SetSkillCountText();
                }
            }
            else
            {
                mpSkill_InGameArray[0].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[0].Create();
                mpSkill_InGameArray[0].SetMegaStageSkill(0);
                mpSkill_InGameArray[0].SetSkillCountText();

                mpSkill_InGameArray[1].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[1].Create();
                mpSkill_InGameArray[1].SetMegaStageSkill(0);
                mpSkill_InGameArray[1].SetSkillCountText();

                mpSkill_InGameArray[2].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[2].Create();
                mpSkill_InGameArray[2].SetMegaStageSkill(0);
                mpSkill_InGameArray[2].SetSkillCountText();

                mpSkill_InGameArray[3].SetPlayScene_UI_Bottom(this);
                mpSkill_InGameArray[3].Create();
                mpSkill_InGameArray[3].SetMegaStageSkill(0);
                mpSkill_InGameArray[3].SetSkillCountText();
            }
        }
    }

    /// <summary>
    /// Called by the mold before this bar's Create, which reads the slider through the reference
    /// stored here.
    /// </summary>
    public void SetPlayScene_UI_BottomMold(CPlayScene_UI_BottomMold tpPlayScene_UI_BottomMold)
    {
        mpPlayScene_UI_BottomMold = tpPlayScene_UI_BottomMold;
    }

    /// <summary>
    /// Rewrites the count text of slots 0 to 3 from each slot's stored skill; the Dralelor slot is
    /// not included, and each regular slot must already hold a skill set by Create.
    /// </summary>
    public void RefreshSkillCount()
    {
        for(int i = 0; i < 4; i++)
        {
            mpSkill_InGameArray[i].SetSkillCountText();
        }
    }

    /// <summary>
    /// Index 4 puts the Dralelor slot after the four regular slots, 0 to 3.
    /// </summary>
    private void SetDralelorSkill()
    {
        mpSkill_InGame_Dralelor.SetPlayScene_UI_Bottom(this);
        mpSkill_InGame_Dralelor.Create();
        mpSkill_InGame_Dralelor.mIndex = 4;
    }

    public Slider helperSlider;
    public GameObject helperParticle;

    /// <summary>
    /// Its maxValue becomes 250 in Create when isMegaStage is on, set through the mold's reference
    /// to this bar.
    /// </summary>
    public Slider mpDralelorSlider;
    public GameObject mpDralelorParticle;

    /// <summary>
    /// Background sprites that Create swaps in: e_bottom_sprite for NORMAL, m_bottom_sprite for
    /// MEGASTAGE.
    /// </summary>
    public Sprite e_bottom_sprite;
    public Sprite m_bottom_sprite;
}
