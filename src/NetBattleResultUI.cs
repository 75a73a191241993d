/*
 * Shows the outcome of a finished network battle and lets the player return to the main scene. On
 * Start it copies the coin and cash totals from the saved battle result into the login info, picks
 * result sprites and a sound from the result's win value, and passes the result's item string to
 * ItemSplit. ItemSplit breaks that string into type, amount and name for BetingItemSet, which
 * loads the matching gift icon from Resources and writes the label. goHome sets a PlayerPrefs
 * flag, shows a fade panel, disconnects the game-room socket and, half a second later, loads the
 * loading scene with "Main" as its target.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class NetBattleResultUI : MonoBehaviour {

    public Image mpItemImage;
    public Text mpItemText;

    public Image resultText;
    public Image resultBack;


    public Image drawImage;

    /// <summary>
    /// Text sprites are indexed by result: 0 for win 0, 1 for win 1, 2 for win -1. Background
    /// sprites use 1 for a win and 0 for win -1; the draw case hides the background instead.
    /// </summary>
    public Sprite[] mpResultTextImage;
    public Sprite[] mpResultBackImage;

    public GameObject fadeoutPanel;

    string[] spItem;

    public void goHome()
    {

        // The flag is written before the coroutine starts, so it is already set when the next
        // scene loads.
        PlayerPrefs.SetInt("islobbybattle", 1);
        StartCoroutine(LoadMain());
    }

    IEnumerator LoadMain()
    {
        // The fade panel goes up first so the half-second wait below plays behind it before the
        // scene switch.
        fadeoutPanel.SetActive(true);
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Disconnect();

        yield return new WaitForSeconds(0.5f);

        MusicController.Music.BG_menu();
        CGamePlayerMgr.GetInst().targetScene = "Main";
        SceneManager.LoadScene("LoadingScene_map");
    }


    void Start()
    {
        // Coin and cash totals come from the gameSave answer stored by
        // NodeGameRoomSocketEmitter.GameSave_On, so the login info shows post-battle values.
        CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.coin;
        CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint =CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.cashPoint;

    

        // A win value other than 0, 1 or -1 matches no branch, leaving the sprites as set in the
        // scene and playing no sound. The draw and the loss branches play the same sound.
        if (CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.win == 0)
        {
            resultText.sprite = mpResultTextImage[0];
            resultBack.gameObject.SetActive(false);
            drawImage.gameObject.SetActive(true);


            SoundController.Sound.Battle_DrawEfeat();

        }else  if (CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.win == 1)
        {
            resultText.sprite = mpResultTextImage[1];
            resultBack.sprite = mpResultBackImage[1];

            SoundController.Sound.Battle_winFx();
  
        }else if(CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.win == -1)
        {
            resultText.sprite = mpResultTextImage[2];
            resultBack.sprite = mpResultBackImage[0];

            SoundController.Sound.Battle_DrawEfeat();
        }

        ItemSplit(CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.item);
  
    }

    public void ItemSplit(string item)
    {
        if (item != string.Empty)
        {
            // Expects the "type,amount,name" layout; a non-empty string with fewer than three
            // comma-separated parts makes the indexing below throw.
            spItem = item.Split(',');
            BetingItemSet(spItem[0], spItem[1], spItem[2]);
        }
        else
        {
            // An empty item string is shown as the "gt_x" icon with the no-item label.
            BetingItemSet("gt_x", string.Empty, string.Empty);
        }
    }

    public void BetingItemSet(string type, string amount, string name)
    {
        StringBuilder path = new StringBuilder();
        StringBuilder amountName = new StringBuilder();

        path.Append("Images/Roulette/Gift/");
        // The label is the name followed by the amount and a counter suffix: name "A" with amount
        // "5" gives "A5개".
        amountName.Append(name);
        amountName.Append(amount);
        amountName.Append("개");

        // Only these three type strings are handled; any other type leaves the image and text
        // unchanged.
        if (type.Equals("gt_cashPointFree"))
        {
            path.Append("gt_cashPointFree");
            mpItemImage.sprite = Resources.Load<Sprite>(path.ToString());
            mpItemText.text = amountName.ToString();
        }

        else if (type.Equals("gt_coin"))
        {
            path.Append("gt_coin");
            mpItemImage.sprite = Resources.Load<Sprite>(path.ToString());
            mpItemText.text = amountName.ToString();
        }

        else if (type.Equals("gt_x"))
        {
            path.Append("gt_x");
            mpItemImage.sprite = Resources.Load<Sprite>(path.ToString());
            mpItemText.text = "없음";
        }


        path = null;
        amountName = null;
    }
}
