/*
 * Shows the lobby character sprite, loaded from asset bundles. StartCharLoading waits for the end
 * of the frame and then runs SetLobbyChar. StartMainStart opens and sets the event stage, starts
 * the same load and swaps the background molds, then asks the main manager for the event popup 0.2
 * seconds later. SetLobbyChar fetches each bundle named in the manifest in turn and takes the
 * sprite named after the selected character id from the "char_lobby" bundle; SetChar then puts
 * that sprite on the SpriteRenderer. Create adds the Animator and fills the state handler table.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

///-================================
/// 메인 캐릭터 Panel
//-================================
public class CMainCharacterPanel : MonoBehaviour {

    public new Camera               camera;     //영역계산을 위해 카메라사용.
    public enum STATE { STAND, ROUND, };

    public delegate void CharHandler();//배열로 처리용

    /// <summary>
    /// Indexed by (int)STATE and filled in Create: STAND does nothing, and ROUND sets the state and
    /// fires the "Tri_round" trigger.
    /// </summary>
    private CharHandler[]       mCharHandlerArray;
    public  CMainCharacterMold  mpMainCharacterMold;

    protected Animator          mpAniMator;

    public Sprite               mpMainChar;

    private Vector2             mDownPos;   // 눌럿지대
    private Vector3             worldPos;
    private SpriteRenderer      mpSprite;

    public GameObject parti;
    public CMold mpBackGroud;

    private int         mCurrentindex   = 0;
    private int         mSpriteIndex    = 0;
    private bool        mIsClick        = false;
    public CMold        mpBackGroundAni;

    public bool isDralelor;
    public Sprite[] charImages;
    protected STATE     mState;

    private void Start(){
        mpSprite = gameObject.GetComponent<SpriteRenderer> ();
        // Replaces whatever camera was assigned with the one on the object named "Main Camera".
        camera = GameObject.Find ("Main Camera").GetComponent<Camera>();

        AssetBundleManifest manifest = CBundleDataMgr.GetInst().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
    }

    public void StartCharLoading(){
        StartCoroutine (ChangeChar());
    }

    public void StartMainStart() {
        StartCoroutine(MainStart());
    }

    IEnumerator ChangeChar(){
        yield return new WaitForEndOfFrame ();
        StartCoroutine(SetLobbyChar());
    }

    IEnumerator MainStart() {
        mpMainCharacterMold.mpMainManager.mpEventStageMold.Open();
        mpMainCharacterMold.mpMainManager.mpEventStageMold.SetEvent();
        // Started as its own coroutine, so the popup below follows after 0.2 seconds whether or
        // not the sprite has loaded.
        StartCoroutine(SetLobbyChar());
        mpBackGroud.Close();
        mpBackGroundAni.Open();
        yield return new WaitForSeconds(0.2f);
        mpMainCharacterMold.mpMainManager.StartEventPopup();
    }


    public void SetChar(){
        mpSprite.sprite = mpMainChar;


        isDralelor = false;


    }

    ///-------------
    /// 생성시 호출됨
    ///-------------
    public void Create () {
        mpAniMator      = gameObject.AddComponent<Animator>();  // 애니매이터
        mpSprite = gameObject.GetComponent<SpriteRenderer> ();
        
        // Two slots, one for each STATE member.
        mCharHandlerArray    = new CharHandler[2];
        mCharHandlerArray[(int)STATE.STAND]    = OnHandler_Stand;
        mCharHandlerArray[(int)STATE.ROUND]    = OnHandler_Round;
    }

    public void setState(STATE tState){
        mState = tState;
    }
    public STATE GetState(){
        return mState;
    }
    private void OnHandler_Stand() {
    }
    /// <summary>
    /// Needs mpAniMator, so Create must have run first.
    /// </summary>
    private void OnHandler_Round() {
        setState (STATE.ROUND);
        mpAniMator.SetTrigger("Tri_round");
    }

    /// <summary>
    /// Maps character ids 1002 to 1010 onto indexes 0 to 8. Any other id gives 0, so 1005 gives 3
    /// and 1099 gives 0.
    /// </summary>
    private int SetCharImage(int charId) {
        int charIndex = 0;
        switch (charId){
            case 1002: charIndex = 0;   break; //프론트 나비
            case 1003: charIndex = 1;   break; //백엔드 호랑이
            case 1004: charIndex = 2;   break; //DB펭귄
            case 1005: charIndex = 3;   break; //BI 닭
            case 1006: charIndex = 4;   break; //인프라 쥐
            case 1007: charIndex = 5;   break; //디자인 개
            case 1008: charIndex = 6;   break; //기획 돼지
            case 1009: charIndex = 7;   break; //잡 물개
            case 1010: charIndex = 8;   break; //관리자 고릴라
        }
		return charIndex;
    }

    IEnumerator SetLobbyChar(){
        AssetBundleManifest manifest = CBundleDataMgr.GetInst ().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        string[] assetBundleNames = manifest.GetAllAssetBundles ();
        // One slot per manifest name, so bundle[i] pairs with assetBundleNames[i] in the loop
        // below.
        CBundleDataMgr.GetInst ().bundle = new AssetBundle[assetBundleNames.Length];

        mpMainChar = new Sprite ();
        
        StringBuilder strb = new StringBuilder();
        // The sprite name is the selected character id, prefixed with "c" when isDralelor is set. For
        // example, 1003 gives "1003" or "c1003". SetChar clears isDralelor, so the prefix applies only
        // to the next load after it is set.
        if (isDralelor == false) {
            strb.Append(string.Empty);
        }
        else {
            strb.Append("c");
        }

        strb.Append (CGamePlayerMgr.GetInst ().mLoginAns.result.info.selectedCharacterId);

        int BundleCount = 0;
        while (BundleCount < assetBundleNames.Length) {
                // Passing the manifest hash lets the cache reuse an unchanged bundle and download
                // a changed one.
                WWW www  = WWW.LoadFromCacheOrDownload(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
                yield return www;
                CBundleDataMgr.GetInst().bundle[BundleCount] = www.assetBundle;

                // Only the bundle named "char_lobby" is searched for the character sprite; the
                // others are just cached and unloaded.
                if (assetBundleNames[BundleCount] == "char_lobby") {
                    AssetBundleRequest assetRequest = null;

                    assetRequest = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync(strb.ToString(), typeof(Sprite));
                    yield return assetRequest;

                    mpMainChar = (Sprite)assetRequest.asset;
                    SetChar();

                }
                Caching.MarkAsUsed(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
                // Unload(false) frees the bundle but keeps the assets already loaded from it, so
                // mpMainChar stays usable.
                CBundleDataMgr.GetInst().bundle[BundleCount].Unload(false);
                www.Dispose();
            BundleCount++;
        }
    }
}
