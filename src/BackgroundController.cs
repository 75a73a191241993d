/*
 * Picks the battle scene's background sprites and beacon visibility once at startup. It reads the
 * level and mission type from GameController.action and the event type from CGamePlayerMgr. The
 * level band sets the bottom image. The event type, boss flag, mission type and whether the level
 * is above 200 together choose the top image from one of five sprite arrays. Start then drops
 * every array and asks Unity to unload unused assets, so it relies on running once per instance;
 * any combination that matches no branch leaves the sprites as they were set in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundController : MonoBehaviour
{
    public SpriteRenderer topBackground;

    public GameObject bottomBackground;

    public SpriteRenderer bottomBackGroundImage;
    public Sprite bottomBackGroundSprite300;
    public Sprite bottomBackGroundSprite400;
    public Sprite bottomBackGroundSprite500;

    /// <summary>
    /// Both beacons are turned on only for mission types 1 and 2, and off in the other handled
    /// cases.
    /// </summary>
    public GameObject charBeacon;
    public GameObject monBeacon;

    /// <summary>
    /// Indexed by mission type 0 to 3 for levels up to 200, so it needs at least four entries.
    /// </summary>
    public Sprite[] topImage;
    /// <summary>
    /// Picked at random from the first three entries, so it needs at least three.
    /// </summary>
    public Sprite[] eventImage;
    /// <summary>
    /// Non-boss levels above 200 use it by mission index 0 to 3, and mission 4 uses entry 0.
    /// </summary>
    public Sprite[] newImages;

    /// <summary>
    /// Only entry 0 is used, for event types above 1.
    /// </summary>
    public Sprite[] battleimage;

    /// <summary>
    /// Boss stages above level 200 use the mission's index for missions 0 to 3, and indices 0 to 4
    /// for mission 4, so it needs five entries.
    /// </summary>
    public Sprite[] boss_200s;

    private int imageNum;
    void Start()
    {
        int lv = GameController.action.lv;
        int missionType = GameController.action.missionType;

        // Bands of 100 levels pick the bottom image. Levels 1-100, levels 201-300 and any level
        // outside 1-500 keep the sprite already on bottomBackGroundImage; for example, level 150
        // gets bottomBackGroundSprite300.
        if (lv >= 1 && lv <= 100)
        {

        }
        else if (lv >= 101 && lv <= 200)
        {
            bottomBackGroundImage.sprite = bottomBackGroundSprite300;
        }
        else if (lv >= 201 && lv <= 300)
        {

        }
        else if (lv >= 301 && lv <= 400)
        {
            bottomBackGroundImage.sprite = bottomBackGroundSprite400;
        }
        else if (lv >= 401 && lv <= 500)
        {
            bottomBackGroundImage.sprite = bottomBackGroundSprite500;
        }

        // Event type 0 is the normal stage path, split by the boss flag. Type 1 uses random event
        // images, types above 1 use the battle image, and a negative type matches no branch.
        if (CGamePlayerMgr.GetInst().mEventType == 0)
        {
            if (GameController.action.isBoss == true)
            {
                switch (missionType)
                {
                    case 0:     // 색상매칭

						// Missions 0 to 3 share this pattern: above level 200 they take the
						// boss_200s entry at the mission's index, otherwise the topImage entry.
						if (lv > 200) {
							topBackground.sprite = boss_200s [0];
						} else {
							topBackground.sprite = topImage [0];
						}

                        charBeacon.SetActive(false);
                        monBeacon.SetActive(false);

                        break;
                    case 1:     // 평균매칭(도형)

						if (lv > 200) {
							topBackground.sprite = boss_200s [1];
						} else {
							topBackground.sprite = topImage [1];
						}

                        charBeacon.SetActive(true);
                        monBeacon.SetActive(true);

                        break;
                    case 2:     // 평균매칭
						
						if (lv > 200) {
							topBackground.sprite = boss_200s [2];
						} else {
							topBackground.sprite = topImage [2];
						}

                        charBeacon.SetActive(true);
                        monBeacon.SetActive(true);

                        break;
                    case 3:     // 우선매칭            

						if (lv > 200) {
							topBackground.sprite = boss_200s [3];
						}else{
							topBackground.sprite = topImage [3];
						}

                        charBeacon.SetActive(false);
                        monBeacon.SetActive(false);

                        break;
                    case 4:

						Debug.Log ("GameController.action.isBoss");

                        charBeacon.SetActive(false);
                        monBeacon.SetActive(false);

						// Level 200 exactly falls into the else branch, and the inner switch has
						// no case for it, so the top sprite stays unchanged.
						if (lv < 200){ 
							topBackground.sprite = newImages [0];
						}else{
							
							// Only multiples of 10 from 210 to 300 are mapped, two levels per
							// sprite: 210 and 220 use index 0, and 290 and 300 use index 4. Any
							// other level keeps the current top sprite.
							switch(lv)
							{
						        case 210:
									topBackground.sprite = boss_200s [0];
									break;
								case 220:
									topBackground.sprite = boss_200s [0];
									break;
								case 230:
									topBackground.sprite = boss_200s [1];
									break;
								case 240:
									topBackground.sprite = boss_200s [1];
									break;
								case 250:
									topBackground.sprite = boss_200s [2];
									break;
								case 260:
									topBackground.sprite = boss_200s [2];
									break;
								case 270:
									topBackground.sprite = boss_200s [3];
									break;
								case 280:
									topBackground.sprite = boss_200s [3];
									break;
								case 290:
									topBackground.sprite = boss_200s [4];
									break;
								case 300:
									topBackground.sprite = boss_200s [4];
									break;
							}
						}

                        break;
                }
            }
            else
            {
                // Non-boss stages follow the same beacon pattern as the boss branch, but levels
                // above 200 draw from newImages instead of boss_200s.
                switch (missionType)
                {
                    case 0:
                        charBeacon.SetActive(false);
                        monBeacon.SetActive(false);

						if (lv > 200) {
							topBackground.sprite = newImages [0];
						} else {
							topBackground.sprite = topImage [0];
						}
                        break;
                    case 1:
                        charBeacon.SetActive(true);
                        monBeacon.SetActive(true);

						if (lv > 200) {
							topBackground.sprite = newImages [1];
						} else {
							topBackground.sprite = topImage [1];
						}
                        break;
                    case 2:
                        charBeacon.SetActive(true);
                        monBeacon.SetActive(true);

						if (lv > 200) {
							topBackground.sprite = newImages [2];
						} else {
							topBackground.sprite = topImage [2];
						}
                        break;
                    case 3:
                        charBeacon.SetActive(false);
                        monBeacon.SetActive(false);

						if (lv > 200) {
							topBackground.sprite = newImages [3];
						} else {
							topBackground.sprite = topImage [3];
						}
                        break;
                    case 4:

						Debug.Log ("Not GameController.action.isBoss");

                        charBeacon.SetActive(false);
                        monBeacon.SetActive(false);

						// Mission 4 outside boss stages uses newImages[0] whatever the level.
						topBackground.sprite = newImages [0];
                        break;
                }
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 1)
        {
            // Mission type 4 has no case here, so its beacons and top sprite are left as they
            // were.
            switch (missionType)
            {
                case 0:
                    charBeacon.SetActive(false);
                    monBeacon.SetActive(false);

                    // Random.Range with int arguments excludes the upper bound, so the index is 0,
                    // 1 or 2.
                    topBackground.sprite = eventImage[UnityEngine.Random.Range(0, 3)];
                    break;
                case 1:
                    charBeacon.SetActive(true);
                    monBeacon.SetActive(true);

                    topBackground.sprite = eventImage[UnityEngine.Random.Range(0, 3)];
                    break;
                case 2:
                    charBeacon.SetActive(true);
                    monBeacon.SetActive(true);

                    topBackground.sprite = eventImage[UnityEngine.Random.Range(0, 3)];
                    break;
                case 3:
                    charBeacon.SetActive(false);
                    monBeacon.SetActive(false);

                    topBackground.sprite = eventImage[UnityEngine.Random.Range(0, 3)];
                    break;
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType > 1)
        {
            // Event types above 1 ignore level and mission type entirely.
            charBeacon.SetActive(false);
            monBeacon.SetActive(false);
            topBackground.sprite = battleimage[0];
        }

        // 동적로딩 메모리해제
        topImage = null;
        eventImage = null;
        newImages = null;
        battleimage = null;
        boss_200s = null;
        // Clearing the sprite arrays above drops this component's references to every sprite not
        // assigned, so those sprites can be unloaded. It must come after the choice, and it is why
        // Start cannot safely run its selection again.
        Resources.UnloadUnusedAssets();

    }
}
