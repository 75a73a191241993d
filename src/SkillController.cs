/*
 * Builds the skill objects for the current stage and later shows and hides their animations.
 * Create reads the stage's random skill ids and, by the event type held in CGamePlayerMgr, the
 * equipped skill ids, then starts the SetSkills coroutine. SetSkills downloads each asset bundle
 * named in the manifest, one after another. While the char_skill bundle is open, it instantiates a
 * panel or animation for each skill id, chooses the plain or _dralelor variant, and hands the
 * copies to EffectSpawner.effect, GameController.action or fields of this class. The public skill
 * methods only toggle those copies, so they need SetSkills to have finished first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillController : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the last SkillController that ran it, so other code can reach this component
    /// without holding a reference.
    /// </summary>
    public static SkillController skillController;

    /// <summary>
    /// Prefab templates for the panel-style skills. SetSkills instantiates them as children of this
    /// object and passes each copy to a field of EffectSpawner.effect. The matching _dralelor
    /// fields below are the templates used when the variant rule holds.
    /// </summary>
    public GameObject RowMissilePanel;
    public GameObject ColMissilePanel;
    public GameObject GoldSkillPanel;
    public GameObject MagicSkillPanel;
    public GameObject BoltSkillPanel;
    public GameObject CroSkillPanel;
    public GameObject BrainSkillPanel;
    public GameObject BombSkillPanel;

    // 모자 스킬 추가
    public GameObject GoldSkillPanel_dralelor;
    public GameObject MagicSkillPanel_dralelor;
    public GameObject BoltSkillPanel_dralelor;
    public GameObject CroSkillPanel_dralelor;
    public GameObject BrainSkillPanel_dralelor;
    public GameObject brainSkillAnim;
    public GameObject HaniSkillAnim; // 하니
    /// <summary>
    /// Holds a reference until SetSkills overwrites it with the copy loaded from the char_skill
    /// bundle. HaniSkill and HaniSkilloff then toggle that copy. maruSkill, roverSkill and
    /// navySkill below work the same way.
    /// </summary>
    public GameObject haniSkill; // 하니
    /// <summary>
    /// Instantiated into GameController.action.haniSkillEffect only when the _dralelor hani variant
    /// is chosen. maruSkillEffect, roverSkillEffect and navySkillEffect follow the same rule.
    /// </summary>
    public GameObject haniSkillEffect; // 하니

    public GameObject MaruSkillAnim; // 마루
    public GameObject maruSkill; // 마루
    public GameObject maruSkillEffect; // 마루

    public GameObject RoverSkillAnim; // 로버
    public GameObject roverSkill; // 로버
    public GameObject roverSkillEffect; // 로버

    public GameObject NavySkillAnim; // 네이비 
    public GameObject navySkill; // 네이비 
    public GameObject navySkillEffect; // 네이비

    // mega dralelor effect
    public GameObject megaDralelorEffect; // 메가 캬옹


    /// <summary>
    /// Equipped skill ids built by Create, in the order they were added. SetSkills walks this list
    /// before the random ids, so an id in both lists is built by the equipped rule.
    /// </summary>
    public List<int> skillList;
    /// <summary>
    /// Random skill ids parsed from the stage table. The same list object is also stored in
    /// CGamePlayerMgr.mListRandomSkill, so a change made through either reference is seen through
    /// the other.
    /// </summary>
    public List<int> randomSkillList;

    /// <summary>
    /// Set to true by event types 1 and 4 and cleared only in Awake. Once set, it stays true for
    /// any later Create call on this same component.
    /// </summary>
    private bool isStageEvent;

    /// <summary>
    /// Registers this component as the static handle and starts with the event flag cleared.
    /// </summary>
    private void Awake() {
        skillController = this;
        isStageEvent = false;
    }

    public void Create() {
        // lv is 1-based: level 3 reads list_item_stage[2]. A level of 0, or one past the end of
        // the table, makes the index lookup throw before any skill is set up.
        int level = GameController.action.lv;

        string random_skills = CGamePlayerMgr.GetInst ().mLoginAns.result.tableList.list_item_stage [level-1].randomSkill;
        CGamePlayerMgr.GetInst ().mRandomSkills = random_skills;

        // 랜덤 숫자스킬
        string[] random_skill_arr = random_skills.Split (',');
        randomSkillList = null;
        randomSkillList = new List<int> ();
        // Each comma-separated entry must parse as an integer, or int.Parse throws and SetSkills
        // is never started. For example, "2006,2010" gives [2006, 2010].
        for( int i = 0; i < random_skill_arr.Length; ++i )
        {
            randomSkillList.Add( int.Parse (random_skill_arr [i]) );
        }
        CGamePlayerMgr.GetInst ().mListRandomSkill = randomSkillList;
        
        skillList = null;
        // Type 0 is a normal stage and takes the equipped skills from the login answer. Types 1 to
        // 4 read the skill string of their own event answer. Any other type leaves skillList
        // empty, so only random skills are built.
        skillList = new List<int> ();
        // 이벤트 인지여부.
        if (CGamePlayerMgr.GetInst ().mEventType == 0) {
            // A slot value of 0 means empty and is skipped, so this part adds 0 to 4 ids in slot
            // order.
            if (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill1 != 0) {
                skillList.Add (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill1);
            }
            if (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill2 != 0) {
                skillList.Add (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill2);
            }
            if (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill3 != 0) {
                skillList.Add (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill3);
            }
            if (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill4 != 0) {
                skillList.Add (CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill4);
            }

            // The selected character must have an entry in mDICCharInfo. If it has more than 3
            // slots, its own skill becomes an extra entry and is written back to info.skill5.
            // Otherwise skill5 is reset to 0, so the login data matches the list built here.
            if (CGamePlayerMgr.GetInst ().mDICCharInfo [CGamePlayerMgr.GetInst ().mLoginAns.result.info.selectedCharacterId].slotCnt > 3) {
                int tmp_skill_id = CGamePlayerMgr.GetInst ().mDICCharInfo [CGamePlayerMgr.GetInst ().mLoginAns.result.info.selectedCharacterId].skill_id;
                CGamePlayerMgr.GetInst ().mLoginAns.result.info.skill5 = tmp_skill_id;
                skillList.Add (tmp_skill_id);
            } else {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.skill5 = 0;
            }

        }
        else if (CGamePlayerMgr.GetInst ().mEventType == 1) {
            // Only types 1 and 4 set isStageEvent. That forces the _dralelor versions of the equipped
            // skills in SetSkills. Types 2 and 3 still depend on each character's slot count.
            isStageEvent = true;
            // The event string alternates an id with a second value, and only the even positions
            // are kept: "2005,1,2010,2" yields [2005, 2010]. An empty string adds nothing.
            if (CGamePlayerMgr.GetInst ().mEventGetStageAns.result.eventStage.skill != string.Empty) {
                string[] skillData = CGamePlayerMgr.GetInst ().mEventGetStageAns.result.eventStage.skill.Split (',');

                for (int i = 0; i < skillData.Length; ++i) {
                    if (i % 2 == 0) {
                        skillList.Add (int.Parse (skillData [i]));

                    }
                }

            }

        }
        else if (CGamePlayerMgr.GetInst ().mEventType == 2) {

            // Types 2 and 3 both read the network stage answer and parse it the same way. Neither
            // sets isStageEvent.
            if (CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.eventStage.skill != string.Empty) {
                string[] skillData = CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.eventStage.skill.Split (',');

                for (int i = 0; i < skillData.Length; ++i) {
                    if (i % 2 == 0) {
                        skillList.Add (int.Parse (skillData [i]));

                    }
                }
            }

        }
        else if (CGamePlayerMgr.GetInst ().mEventType == 3) {
            if (CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.eventStage.skill != string.Empty) {
                string[] skillData = CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.eventStage.skill.Split (',');

                for (int i = 0; i < skillData.Length; ++i) {
                    if (i % 2 == 0) {
                        skillList.Add (int.Parse (skillData [i]));

                    }
                }
            }

        }
        else if (CGamePlayerMgr.GetInst ().mEventType == 4) { 
            isStageEvent = true;
            // The mega stage reads only the first area, so areaList needs at least one entry.
            if(CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].skill != string.Empty)
            {
                string[] skillData = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].skill.Split(',');

                for (int i = 0; i < skillData.Length; ++i)
                {
                    if (i % 2 == 0)
                    {
                        skillList.Add(int.Parse(skillData[i]));

                    }
                }
            }

        }
        // SetSkills runs over later frames, so Create returns before any skill object exists. The
        // lists passed in are the fields themselves.
        StartCoroutine(SetSkills(skillList, randomSkillList));
    }

    /// <summary>
    /// Equipped ids are processed first and raise their flags. The random loop then skips any id
    /// whose flag is raised, so a skill that is both equipped and rolled at random is built once,
    /// by the equipped rule.
    /// </summary>
    IEnumerator SetSkills(List<int> skillId,  List<int> randomSkillId)
    {

        // Raised to 1 when the equipped loop builds that skill. clover tracks the rover skill, id
        // 2012. These are locals, so every run starts with all flags at 0.
        int cro = 0;
        int bolt = 0;
        int hani = 0;
        int magic = 0;
        int clover = 0;
        int brain = 0;
        int maru = 0;
        int navy = 0;
        int gold = 0;

        // The manifest lists every bundle name with its hash. The hash lets
        // LoadFromCacheOrDownload reuse a cached copy and fetch a new one only when the hash
        // changes.
        AssetBundleManifest manifest = CBundleDataMgr.GetInst().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        string[] assetBundleNames = manifest.GetAllAssetBundles();

        // A new array replaces any earlier one, and each entry is filled as its download finishes.
        CBundleDataMgr.GetInst().bundle = new AssetBundle[assetBundleNames.Length];
        for (int BundleCount = 0; BundleCount < assetBundleNames.Length; BundleCount++)
        {
            WWW assetWWW = WWW.LoadFromCacheOrDownload(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
            // Suspends the coroutine until this bundle is ready, so bundles are fetched strictly
            // one at a time in manifest order.
            yield return assetWWW;

            CBundleDataMgr.GetInst().bundle[BundleCount] = assetWWW.assetBundle;
            // Only the char_skill bundle holds the skill assets. Every other bundle is downloaded,
            // marked as used and unloaded without being read.
            if (assetBundleNames[BundleCount] == "char_skill")
            {
                // Shared by every asynchronous load below. Each case waits on it before reading
                // its asset.
                AssetBundleRequest requestN = null;


                for (int i = 0; i < skillId.Count; i++)
                {
                    // Ids with no case are ignored. 2003 matches but builds nothing.
                    switch (skillId[i])
                    {
                        // The missile and bomb panels have no variant and raise no flag, and the
                        // random loop does not handle them.
                        case 2001:
                            GameObject rowmissileSkill = Instantiate(RowMissilePanel, this.transform) as GameObject;
                            EffectSpawner.effect.rowMissileItem = rowmissileSkill;

                            break;
                        case 2002:
                            GameObject colmissileSkill = Instantiate(ColMissilePanel, this.transform) as GameObject;
                            EffectSpawner.effect.colMissileItem = colmissileSkill;
                            break;
                        case 2003:

                          break;
                        case 2004:
                            GameObject bombmissileSkill = Instantiate(BombSkillPanel, this.transform) as GameObject;
                            EffectSpawner.effect.boombitem = bombmissileSkill;
                            break;
                        case 2005:
                            // Lets the random loop skip id 2005 because it has already been built
                            // here.
                            cro = 1;
                            GameObject croSkill;
                            // Each skill id is tied to a fixed character id: 2005 to 1002, 2006 to
                            // 1003, 2007 to 1004, 2008 to 1005, 2009 to 1006, 2010 to 1007, 2011
                            // to 1008, 2012 to 1009, 2013 to 1010. More than 3 slots, or a stage
                            // event, selects the _dralelor variant.
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1002].slotCnt > 3 || isStageEvent) {
                                 croSkill = Instantiate(CroSkillPanel_dralelor, this.transform) as GameObject;
                            }
                            else{
                                 croSkill = Instantiate(CroSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.CroItem = croSkill;
                            break;
                        case 2006:
                            // The animation is loaded from the open bundle by name, so char_skill
                            // must contain each name both with and without the _dralelor suffix.
                            hani = 1;
                            string haniSkill_LoadName = "HaniSkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1003].slotCnt > 3 || isStageEvent) {
                                haniSkill_LoadName = "HaniSkillAnim_dralelor";
                                // The extra effect object and amounts are set only for the _dralelor
                                // variant. Otherwise GameController keeps whatever it already
                                // held.
                                GameController.action.haniSkillEffect = Instantiate (haniSkillEffect, this.transform) as GameObject;
                                // These amounts, 3 and 6, are handed over only for the _dralelor
                                // variant. The plain variant leaves GameController's current
                                // values in place.
                                GameController.action.haniSkillDralelorAmount_moving = 3;
                                GameController.action.haniSkillDralelorAmount_time = 6;
                            }
                            // The coroutine resumes once the load completes, then copies the asset
                            // under this object and replaces the haniSkill field with that copy.
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(haniSkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            haniSkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2007:
                            bolt = 1;
                            GameObject boltSkill;
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1004].slotCnt > 3 || isStageEvent) {
                                 boltSkill = Instantiate (BoltSkillPanel_dralelor, this.transform) as GameObject;
                            } else {
                                 boltSkill = Instantiate (BoltSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.BoltItem = boltSkill;   
                            
                            break;
                        case 2012:
                            // clover marks the rover skill so the random loop skips id 2012.
                            clover = 1;
                            string roverSkill_LoadName = "RoverSkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1009].slotCnt > 3 || isStageEvent) {
                                roverSkill_LoadName = "RoverSkillAnim_dralelor";
                                GameController.action.roverSkillEffect = Instantiate (roverSkillEffect, this.transform) as GameObject;
                                // The count of 14 is set only for the _dralelor rover variant, as
                                // with the hani amounts above.
                                GameController.action.roverDralelorCount = 14;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(roverSkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            roverSkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2011:
                            navy = 1;
                            string navySkill_LoadName = "NavySkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1008].slotCnt > 3 || isStageEvent) {
                                navySkill_LoadName = "NavySkillAnim_dralelor";
                                // The navy _dralelor variant adds only the effect object, with no
                                // count or amount.
                                GameController.action.NavyEffect = Instantiate (navySkillEffect, this.transform) as GameObject;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(navySkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            navySkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2013:
                            gold = 1;
                            GameObject goldSkill;
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1010].slotCnt > 3 || isStageEvent) {
                                goldSkill = Instantiate (GoldSkillPanel_dralelor, this.transform) as GameObject;
                            } else {
                                goldSkill = Instantiate (GoldSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.GoldItem = goldSkill;
                            break;
                        case 2008:
                            magic = 1;

                            GameObject magicSkill;
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1005].slotCnt > 3 ||isStageEvent) {
                                 magicSkill = Instantiate (MagicSkillPanel_dralelor, this.transform) as GameObject;
                            } else {
                                 magicSkill = Instantiate (MagicSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.sameblockItem = magicSkill;
                            break;
                        case 2010:
                            maru = 1;
                            string maruSkill_LoadName = "MaruSkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1007].slotCnt > 3 || isStageEvent) {
                                maruSkill_LoadName = "MaruSkillAnim_dralelor";
                                GameController.action.maruEffect = Instantiate (maruSkillEffect, this.transform) as GameObject;
                                // The _dralelor maru variant also sets a count of 3 on
                                // GameController. The plain variant leaves the current value.
                                GameController.action.maruDralelorCount = 3;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(maruSkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            maruSkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2009:
                            brain = 1;

                            GameObject brainSkill;
                            // The panel and the animation are chosen together, so the two always
                            // match in variant. The 3-second cooltime is set only for the _dralelor
                            // variant.
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1006].slotCnt > 3 || isStageEvent) {
                                 brainSkill = Instantiate (BrainSkillPanel_dralelor, this.transform) as GameObject;
                                 requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("BrainSkillAnim_dralelor", typeof(GameObject));
                                GameController.action.brainSkillCooltime = 3f;
                            }
                            else {
                                 brainSkill = Instantiate (BrainSkillPanel, this.transform) as GameObject;
                                 requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("BrainSkillAnim", typeof(GameObject));
                            }
                            // Both branches assign requestN, so one wait covers either variant.
                            // The brain animation copy goes to
                            // GameController.action.brainSkillEffect rather than to a field of
                            // this class.
                            yield return requestN;
                            EffectSpawner.effect.BrainItem = brainSkill;
                            GameController.action.brainSkillEffect = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                    }
                }


                // The random loop only handles the character skills 2005 to 2013. Ids 2001, 2002
                // and 2004 in the random list match no case and are ignored.
                for (int i = 0; i < randomSkillId.Count; i++)
                {
                    switch (randomSkillId[i])
                    {

                        case 2005:
                            // continue inside the switch moves the for loop on to the next random
                            // id and skips the build below. The same holds for every flag check in
                            // this loop.
                            if( cro == 1 )
                            {
                                continue;
                            }
                            GameObject croSkill;
                            // Random skills check only the slot count. isStageEvent does not force
                            // the _dralelor variant here, unlike in the loop above.
                            if( CGamePlayerMgr.GetInst().mDICCharInfo[ 1002 ].slotCnt > 3 )
                            {
                                croSkill = Instantiate(CroSkillPanel_dralelor, this.transform) as GameObject;
                            }
                            else
                            {
                                croSkill = Instantiate(CroSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.CroItem = croSkill;
                            break;
                        case 2006:
                            if( hani == 1 )
                            {
                                continue;
                            }
                            string haniSkill_LoadName = "HaniSkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1003].slotCnt > 3) {
                                haniSkill_LoadName = "HaniSkillAnim_dralelor";
                                GameController.action.haniSkillEffect = Instantiate (haniSkillEffect, this.transform) as GameObject;
                                GameController.action.haniSkillDralelorAmount_moving = 3;
                                GameController.action.haniSkillDralelorAmount_time = 6;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(haniSkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            haniSkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2007:
                            if( bolt == 1 )
                            {
                                continue;
                            }
                            GameObject boltSkill;
                            if( CGamePlayerMgr.GetInst().mDICCharInfo[ 1004 ].slotCnt > 3 )
                            {
                                boltSkill = Instantiate(BoltSkillPanel_dralelor, this.transform) as GameObject;
                            }
                            else
                            {
                                boltSkill = Instantiate(BoltSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.BoltItem = boltSkill;   
                            
                            break;
                        case 2012:
                            if( clover == 1 )
                            {
                                continue;
                            }
                            string roverSkill_LoadName = "RoverSkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1009].slotCnt > 3) {
                                roverSkill_LoadName = "RoverSkillAnim_dralelor";
                                GameController.action.roverSkillEffect = Instantiate (roverSkillEffect, this.transform) as GameObject;
                                GameController.action.roverDralelorCount = 14;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(roverSkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            roverSkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2011:
                            if( navy == 1 )
                            {
                                continue;
                            }
                            string navySkill_LoadName = "NavySkillAnim";
                            if( CGamePlayerMgr.GetInst().mDICCharInfo[1008].slotCnt > 3 )
                            {
                                navySkill_LoadName = "NavySkillAnim_dralelor";
                                GameController.action.NavyEffect = Instantiate(navySkillEffect, this.transform) as GameObject;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(navySkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            navySkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2013:
                            if( gold == 1 )
                            {
                                continue;
                            }
                            GameObject goldSkill;
                            if( CGamePlayerMgr.GetInst().mDICCharInfo[ 1010 ].slotCnt > 3 )
                            {
                                goldSkill = Instantiate(GoldSkillPanel_dralelor, this.transform) as GameObject;
                            }
                            else
                            {
                                goldSkill = Instantiate(GoldSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.GoldItem = goldSkill;
                            break;
                        case 2008:
                            if( magic == 1 )
                            {
                                continue;
                            }
                            GameObject magicSkill;
                            if( CGamePlayerMgr.GetInst().mDICCharInfo[ 1005 ].slotCnt > 3 )
                            {
                                magicSkill = Instantiate(MagicSkillPanel_dralelor, this.transform) as GameObject;
                            }
                            else
                            {
                                magicSkill = Instantiate(MagicSkillPanel, this.transform) as GameObject;
                            }
                            EffectSpawner.effect.sameblockItem = magicSkill;
                            break;
                        case 2010:
                            if( maru == 1 )
                            {
                                continue;
                            }
                            string maruSkill_LoadName = "MaruSkillAnim";
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1007].slotCnt > 3) {
                                maruSkill_LoadName = "MaruSkillAnim_dralelor";
                                GameController.action.maruEffect = Instantiate (maruSkillEffect, this.transform) as GameObject;
                                GameController.action.maruDralelorCount = 3;
                            }
                            requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(maruSkill_LoadName, typeof(GameObject));
                            yield return requestN;
                            maruSkill = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                        case 2009:
                            if( brain == 1 )
                            {
                                continue;
                            }
                            GameObject brainSkill;
                            if (CGamePlayerMgr.GetInst ().mDICCharInfo [1006].slotCnt > 3) {
                                brainSkill = Instantiate (BrainSkillPanel_dralelor, this.transform) as GameObject;
                                requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("BrainSkillAnim_dralelor", typeof(GameObject));
                                GameController.action.brainSkillCooltime = 3f;
                            }
                            else {
                                brainSkill = Instantiate (BrainSkillPanel, this.transform) as GameObject;
                                requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("BrainSkillAnim", typeof(GameObject));
                            }
                            yield return requestN;
                            EffectSpawner.effect.BrainItem = brainSkill;
                            GameController.action.brainSkillEffect = Instantiate(requestN.asset, this.transform) as GameObject;
                            break;
                    }
                }


                // mega 이펙트
                // 이벤트 타입이 mega 라면
                if (CGamePlayerMgr.GetInst().mEventType == 4)
                {
                    // Runs after both loops while char_skill is still loaded. The mega effect has
                    // no variant and depends only on event type 4. For other types the field keeps
                    // its inspector value.
                    requestN = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("MegaSkillAni", typeof(GameObject));
                    yield return requestN;
                    megaDralelorEffect = Instantiate(requestN.asset, this.transform) as GameObject;
                }

            }
            // Updates the cached copy's last-used time, so the cache counts it as recent when it
            // removes old entries.
            Caching.MarkAsUsed(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], 
                manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));

            // Unload(false) frees the bundle's own data but keeps the objects already loaded and
            // instantiated from it, so the skill copies stay usable. The array entry still refers
            // to the unloaded bundle.
            CBundleDataMgr.GetInst().bundle[BundleCount].Unload(false);
            // Releases the download request. The next iteration creates its own request for the
            // next bundle.
            assetWWW.Dispose();
        }
    }

    /// <summary>
    /// Shows the hani animation and leaves it on until HaniSkilloff is called. No timer hides it.
    /// </summary>
    public void HaniSkill()
    {
        haniSkill.SetActive(true);

    }

    public void HaniSkilloff()
    {
        haniSkill.SetActive(false);
    }

    /// <summary>
    /// Shows the maru animation and schedules MaruSkilloff by name 1.4 seconds later, in scaled
    /// game time. Two calls 1 second apart schedule two hides, at 1.4 and 2.4 seconds, so the first
    /// hide lands 0.4 seconds after the second show.
    /// </summary>
    public void MaruSkill()
    {
        maruSkill.SetActive(true);
        Invoke("MaruSkilloff", 1.4f);

    }

    /// <summary>
    /// Private, but reached through Invoke by its name string, so renaming it stops the timed hide.
    /// </summary>
    void MaruSkilloff()
    {
        maruSkill.SetActive(false);
    }

    /// <summary>
    /// Same timing as MaruSkill: shown now and hidden by the named Invoke 1.4 seconds later.
    /// </summary>
    public void RoverSkill()
    {
        roverSkill.SetActive(true);
        Invoke("RoverSkilloff", 1.4f);
    }

    void RoverSkilloff()
    {
        roverSkill.SetActive(false);
    }

    /// <summary>
    /// Same pattern for the navy animation: shown now and hidden by NavySkilloff after 1.4 seconds.
    /// </summary>
    public void NavySkill()
    {
        navySkill.SetActive(true);
        Invoke("NavySkilloff", 1.4f);
    }

    void NavySkilloff()
    {
        navySkill.SetActive(false);
    }

    /// <summary>
    /// Shows the mega effect, and MegaSkillSetoff hides it after 5.2 seconds. Relies on a type 4
    /// stage having built megaDralelorEffect in SetSkills.
    /// </summary>
    public void MegacyonSkill()  // 메가 스킬
    {
        megaDralelorEffect.SetActive(true);
        StartCoroutine( MegaSkillSetoff() );
    }


    void MegaSkilloff()
    {
        megaDralelorEffect.SetActive(false);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so a time scale of 0 delays the hide. If this object is
    /// deactivated or destroyed first, the coroutine stops and the effect stays shown.
    /// </summary>
    IEnumerator MegaSkillSetoff()
    {
        yield return new WaitForSeconds(5.2f);
        MegaSkilloff();
    }

}
