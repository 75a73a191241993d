/*
 * Singleton client that sends form POSTs and downloads images through coroutines, keeping one
 * shared count of requests in flight so a single loading overlay is created when work starts and
 * told to destroy itself when the count returns to zero. Each entry point creates the overlay if
 * needed, raises the count and starts a coroutine; on failure the coroutine lowers the count and
 * calls the entry point again, so retries repeat without limit. Images can be cached as PNG files
 * in the temporary cache folder, keyed in PlayerPrefs. Event popups and queued images load one at
 * a time, each success starting the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;
using System.Text;

public class CGameClient
{
    /// <summary>
    /// Seconds a WWW download may go with no change in progress before CheckTimeOut treats it as
    /// stalled; any progress change restarts this clock.
    /// </summary>
    public static readonly float kTimeOutSec = 30.0f;

    public delegate void DataHandler(string tGameData);

    public delegate void SpriteHandler(Sprite tSprite);

    public string mApiUrl = string.Empty;
    public string mUrlTerms = string.Empty;
    public string mUrlTermsPersonal = string.Empty;

    private static CGameClient mpInstance;
    /// <summary>
    /// Requests in flight across every entry point. A failed request lowers it and its retry raises
    /// it again, so it holds steady through retries, e.g. 1 → 0 → 1.
    /// </summary>
    private int mPostCount;

    public CServerLoadingMold mpServerLoadingMold;
    private CPFServerLoadingErrorMold mpPFServerLoadingErrorMold;
    /// <summary>
    /// Created by CreateEventPopupQueue; EventPopupSaveData and StartEventPopup need it to exist
    /// first.
    /// </summary>
    private Queue<CEventPopupSave> mpEventPopupSaveQueue;
    /// <summary>
    /// Pending cache-aware image loads, filled by eqImg and drained one at a time by
    /// StartImgLoading.
    /// </summary>
    private Queue<CImgInfo> mpImgQueue = new Queue<CImgInfo>();
    /// <summary>
    /// Images downloaded in the current Img3 batch; they are made visible only when the batch ends,
    /// after which the field is set to null, so CreateImgList must run again before the next batch
    /// downloads.
    /// </summary>
    private List<Image> mpImgList;
    public LoginManager mpLoginManager;
    /// <summary>
    /// When set, CheckTimeOut ends its wait at the next timeout check and clears the flag, handing
    /// control back to the caller's error path.
    /// </summary>
    public bool mReTry;
    public int mTry;
    public readonly int mTrycnt = 5;
    public bool isTestServer;
    private readonly string _fileName = "RouletteQA.txt";
    public string infoList = string.Empty;
    /// <summary>
    /// Reused by EventItemImg to build the cache path; it is emptied before each use.
    /// </summary>
    private StringBuilder strb = new StringBuilder();
    // 클라이언트 생성자
    private CGameClient()
    {
        //클라이언트 생성시 인스턴스 초기화 (인게임 -> 메인 등 이동시, 인스턴스가 남아있어 생기는 버그 수정)
        mpInstance = null;
    }

    //ios문서폴더,android는 영속데이터 폴더 경로 지정.
    public string pathForDocumentsFile(string filename)
    {
        // On iOS the last five characters and then the last path segment are cut from dataPath and
        // Documents is added, e.g. /var/a/App.app/Data → /var/a/App.app → /var/a →
        // /var/a/Documents/filename.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the file sits in the parent folder of persistentDataPath.
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            // On any other platform, such as the editor, the file sits in the parent folder of
            // dataPath.
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }

    public void CreateTextFile(string rouletteNum)
    {
        // Writes only on the test server; the file is created on first write and appended to
        // afterwards, both branches writing the current infoList followed by the roulette number.
        if (isTestServer)
        {
            string filePath = pathForDocumentsFile(_fileName);
            if (!File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fs);
                writer.WriteLine(infoList);
                writer.WriteLine("(rouletteNum :" + rouletteNum + ")");
                writer.Close();
                fs.Close();
            }
            else
            {
                FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fs);
                writer.WriteLine(infoList);
                writer.WriteLine("(rouletteNum :" + rouletteNum + ")");
                writer.Close();
                fs.Close();
            }
        }

    }

    public void CreateTextFile_Result(string result, string result2)
    {
        // Same test-server gate and create-or-append choice as CreateTextFile; each result is
        // wrapped in parentheses and a dashed separator between blank lines closes the QA record.
        if (isTestServer)
        {
            string filePath = pathForDocumentsFile(_fileName);
            if (!File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fs);
                writer.WriteLine("(" + result + ")");
                writer.WriteLine("(" + result2 + ")");
                writer.WriteLine("\n------------------\n");
                writer.Close();
                fs.Close();
            }
            else
            {
                FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fs);
                writer.WriteLine("(" + result + ")");
                writer.WriteLine("(" + result2 + ")");
                writer.WriteLine("\n------------------\n");
                writer.Close();
                fs.Close();
            }
        }

    }

    /// <summary>
    /// Lazily creates the shared instance; the count, queues and overlay reference live on it until
    /// ClientInit drops it.
    /// </summary>
    public static CGameClient GetInst()
    {
        if (mpInstance == null)
        {
            mpInstance = new CGameClient();
        }

        return mpInstance;
    }

    /// <summary>
    /// Drops the shared instance so the next GetInst builds a fresh one with a zero count, empty
    /// image queue and no overlay reference.
    /// </summary>
    public static void ClientInit()
    {
        if (mpInstance != null)
        {
            mpInstance = null;
        }
    }

    public void SetURL(string tGameServerURL)
    {
    }

    public void post_legacy(string url, Dictionary<string, string> data, MonoBehaviour tMono, DataHandler tDataHandler)
    {
        if (mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }
        mPostCount++;
        tMono.StartCoroutine(HttpPost(url, data, tMono, tDataHandler));
    }

    IEnumerator HttpPost_legacy(string url, Dictionary<string, string> data, MonoBehaviour tMono, DataHandler tDataHandler)
    {
        // Sends the fields as a url-encoded WWWForm and waits through CheckTimeOut; on error or an
        // unfinished request the count is undone and the same data is sent again through post.
        WWWForm form = new WWWForm();

        foreach (var key in data)
        {
            form.AddField(key.Key, key.Value);
        }

        WWW www = new WWW(url, form);

        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));

        if (www.error != null || !www.isDone)
        {
            Debug.Log("HttpPost error : " + www.error);
            mPostCount--;
            post(url, data, tMono, tDataHandler);
        }
        else if (www.isDone && tDataHandler != null)
        {
            tDataHandler(www.text);
            // The count is only lowered while positive, and the overlay goes only once no request
            // is outstanding.
            if (mPostCount > 0)
            {
                mPostCount--;
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
            }
        }
    }

    public void post(string url, Dictionary<string, string> data, MonoBehaviour tMono, DataHandler tDataHandler)
    {
        // A null or destroyed MonoBehaviour tests false here, so in that case no overlay is made
        // and no request is started.
        if (tMono && mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate<CServerLoadingMold>(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }

        mPostCount++;
        if (tMono)
        {
            tMono.StartCoroutine(HttpPost(url, data, tMono, tDataHandler));
        }
    }

    IEnumerator HttpPost(string url, Dictionary<string, string> data, MonoBehaviour tMono, DataHandler tDataHandler)
    {
        // Each dictionary entry becomes its own multipart form section.
        List<IMultipartFormSection> formData = new List<IMultipartFormSection>();

        foreach (var key in data)
        {
            formData.Add(new MultipartFormDataSection(key.Key, key.Value));
        }

        UnityWebRequest www = UnityWebRequest.Post(url, formData);

        // Yielding the send suspends the coroutine until the request completes, before its result
        // is checked.
        yield return www.Send();

        // On any error the count is undone and post sends the same data again, so a server that
        // keeps failing is retried without end.
        if (www.error != null || !www.isDone)
        {
            Debug.Log("HttpPost error : " + www.error);
            Debug.Log(url);
            mPostCount--;
            post(url, data, tMono, tDataHandler);
        }
        else if (www.isDone && tDataHandler != null)
        {
            // The reply text goes to the handler first; afterwards the overlay, if one exists, is
            // told to destroy itself whatever the remaining count.
            tDataHandler(www.downloadHandler.text);
            if (mPostCount > 0)
            {
                mPostCount--;
            }
            else if(mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
            }
            if (mpServerLoadingMold != null)
            {
                mpServerLoadingMold.startDestroy();
            }
        }
    }

    public void EventItemImg(string url, MonoBehaviour tMono, Image tpSprite)
    {

        // The single event-item image is cached under one file name, and PlayerPrefs key eventItem
        // remembers which URL it came from, so a new URL or a missing file leads to a fresh
        // download.
        if (PlayerPrefs.GetString("eventItem") == url)
        {
            strb.Remove(0, strb.Length);
            strb.Append(Application.temporaryCachePath);
            strb.Append("/eventItem.png");
            string imagePath = strb.ToString();

            if (File.Exists(imagePath))
            {
                byte[] fileData = File.ReadAllBytes(imagePath);
                // LoadImage replaces the 0×0 placeholder with the decoded file's own size.
                Texture2D _tex = new Texture2D(0, 0, TextureFormat.RGB24, false);
                _tex.LoadImage(fileData);
                Rect rect = new Rect(0, 0, _tex.width, _tex.height);

                tpSprite.sprite = Sprite.Create(_tex, rect, new Vector2(0.5f, 0.5f));
                // Full alpha and a white tint let the sprite show untinted.
                tpSprite.color = new Vector4(255, 255, 255, 255);
            }
            else
            {
                if (mpServerLoadingMold == null)
                {
                    mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
                }
                mPostCount++;
                tMono.StartCoroutine(HttpEventItemImg(url, tMono, tpSprite));
            }
        }
        else
        {
            if (mpServerLoadingMold == null)
            {
                mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
            }
            mPostCount++;
            tMono.StartCoroutine(HttpEventItemImg(url, tMono, tpSprite));
        }


    }

    IEnumerator HttpEventItemImg(string url, MonoBehaviour tMono, Image tpSprite)
    {
        WWW www = new WWW(url);
        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        // A failed download undoes its count and goes back through EventItemImg, which checks the
        // cache again before retrying.
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            EventItemImg(url, tMono, tpSprite);
        }
        else if (www.isDone && tpSprite != null)
        {
            Rect rect = new Rect(0, 0, www.texture.width, www.texture.height);
            tpSprite.sprite = Sprite.Create(www.texture, rect, new Vector2(0.5f, 0.5f));
            tpSprite.color = new Vector4(255, 255, 255, 255);

            // The downloaded pixels are copied into a fresh ARGB32 texture and encoded as PNG; the
            // file is written before the URL is recorded, so the key names a URL only after its
            // file was saved.
            Texture2D _tex = new Texture2D(www.texture.width, www.texture.height, TextureFormat.ARGB32, false);

            _tex.SetPixels(0, 0, www.texture.width, www.texture.height, www.texture.GetPixels());
            _tex.Apply();
            byte[] _bytes = _tex.EncodeToPNG();
            File.WriteAllBytes(Application.temporaryCachePath + "/eventItem.png", _bytes);

            PlayerPrefs.SetString("eventItem", url);

            if (mPostCount > 0)
            {
                mPostCount--;
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
            }

        }
    }

    /// <summary>
    /// Plain download with no disk cache; the sprite is fetched again on every call.
    /// </summary>
    public void Img(string url, MonoBehaviour tMono, Image tpSprite)
    {

        if (mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }
        mPostCount++;
        tMono.StartCoroutine(HttpImg(url, tMono, tpSprite));
    }

    IEnumerator HttpImg(string url, MonoBehaviour tMono, Image tpSprite)
    {
        WWW www = new WWW(url);
        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        // Failure lowers the count and restarts through Img, which raises it again and starts a
        // new coroutine.
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            Img(url, tMono, tpSprite);
        }
        else if (www.isDone && tpSprite != null)
        {
            Rect rect = new Rect(0, 0, www.texture.width, www.texture.height);
            tpSprite.sprite = Sprite.Create(www.texture, rect, new Vector2(0.5f, 0.5f));
            tpSprite.color = new Vector4(255, 255, 255, 255);

            if (mPostCount > 0)
            {
                mPostCount--;
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
            }

        }
    }

    /// <summary>
    /// Must run before EventPopupSaveData, which enqueues into this queue.
    /// </summary>
    public void CreateEventPopupQueue()
    {
        mpEventPopupSaveQueue = new Queue<CEventPopupSave>();
    }

    public void EventPopupSaveData(CEventPopupSave tCEventPopupSave)
    {
        mpEventPopupSaveQueue.Enqueue(tCEventPopupSave);
    }

    public void StartEventPopup()
    {
        Debug.Log("StartEventPopup");
        // The loop body runs at most once: it starts one download and breaks, and each success in
        // HttpEventPopupDown calls back here for the next popup.
        while (mpEventPopupSaveQueue.Count > 0)
        {
            Debug.Log("a");
            CEventPopupSave tCEventPopupSave = mpEventPopupSaveQueue.Dequeue();
            EventPopupDown(tCEventPopupSave);
            break;
        }
    }

    /// <summary>
    /// Coroutines run on mpLoginManager rather than a caller's MonoBehaviour, so it must be set
    /// before the popup chain starts.
    /// </summary>
    public void EventPopupDown(CEventPopupSave tEventPopupSave)
    {
        if (mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }
        mPostCount++;
        mpLoginManager.StartCoroutine(HttpEventPopupDown(tEventPopupSave));
    }

    IEnumerator HttpEventPopupDown(CEventPopupSave tEventPopupSave)
    {
        WWW www = new WWW(tEventPopupSave.ImgUrl);
        yield return mpLoginManager.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            EventPopupDown(tEventPopupSave);
        }
        else if (www.isDone)
        {
            // The image is saved as EventPopUp_<Index>.png and the popup data as JSON under
            // PlayerPrefs key EventPopUp_<Index>, both named by the popup's Index.
            Texture2D _tex = new Texture2D(www.texture.width, www.texture.height, TextureFormat.ARGB32, false);

            _tex.SetPixels(0, 0, www.texture.width, www.texture.height, www.texture.GetPixels());
            _tex.Apply();
            byte[] _bytes = _tex.EncodeToPNG();
            Debug.Log("팝업이미지 저장");
            File.WriteAllBytes(Application.temporaryCachePath + "/EventPopUp_" + tEventPopupSave.Index + ".png", _bytes);

            PlayerPrefs.SetString("EventPopUp_" + tEventPopupSave.Index, JsonUtility.ToJson(tEventPopupSave));

            // Lowering the count and then starting the next popup raises it again, so it reaches
            // zero only after the last queued popup, e.g. with two queued: 1 → 0 → 1 on the first
            // success, then 1 → 0 with nothing left on the second, which starts the main scene.
            if (mPostCount > 0)
            {
                mPostCount--;
                StartEventPopup();
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
                // The overlay may already be gone (the post that led here closes it), so the scene
                // switch does not depend on it. mpLoginManager is cleared after the scene switch,
                // so EventPopupDown must not run again until a new one is set.
                mpLoginManager.StartMainScene();
                mpLoginManager = null;
            }

        }
    }

    public void CreateImgList() { mpImgList = new List<Image>(); }

    public void eqImg(string url, MonoBehaviour tMono, Image tpSprite, int ImgId, string ImgReg, int tType)
    {
        // Only records the request; nothing loads until StartImgLoading runs.
        CImgInfo tCImgInfo = new CImgInfo();
        tCImgInfo.url = url;
        tCImgInfo.tMono = tMono;
        tCImgInfo.tpSprite = tpSprite;
        tCImgInfo.ImgId = ImgId;
        tCImgInfo.ImgReg = ImgReg;
        tCImgInfo.mtype = tType;

        mpImgQueue.Enqueue(tCImgInfo);
    }

    public void StartImgLoading()
    {
        // Entries whose Image is already null are dropped; the first live one starts and the loop
        // breaks, the next being started when that one finishes, from a cache hit in Img3 or a
        // success in HttpImg3.
        while(mpImgQueue.Count > 0)
        {
            CImgInfo tCImgInfo = mpImgQueue.Dequeue();
            if(tCImgInfo.tpSprite != null)
            {
                Img3(tCImgInfo.url, tCImgInfo.tMono, tCImgInfo.tpSprite, tCImgInfo.ImgId, tCImgInfo.ImgReg, tCImgInfo.mtype);
                break;
            }
        }
    }

    public void Img3(string url, MonoBehaviour tMono, Image tpSprite, int ImgId, string ImgReg, int tType)
    {
        // PlayerPrefs key <ImgId>_<tType> holds the ImgReg value that the cached file
        // <ImgId>_<tType>.png was saved for; a match with the file present loads from disk without
        // touching the count.
        if (PlayerPrefs.GetString(ImgId.ToString() + "_" + tType) == ImgReg) //이미지 경로가 같을때 => 파일 있음
        {
            if (File.Exists(Application.temporaryCachePath + "/" + ImgId + "_" + tType + ".png"))
            {
                byte[] fileData = File.ReadAllBytes(Application.temporaryCachePath + "/" + ImgId + "_" + tType + ".png");
                Texture2D _tex = new Texture2D(0, 0, TextureFormat.RGB24, false);
                _tex.LoadImage(fileData);
                Rect rect = new Rect(0, 0, _tex.width, _tex.height);

                tpSprite.sprite = Sprite.Create(_tex, rect, new Vector2(0.5f, 0.5f));
                tpSprite.color = new Vector4(255, 255, 255, 255);
                // A cache hit moves straight on to the next queued image, so a run of hits
                // recurses through StartImgLoading.
                StartImgLoading();
            }
            else
            {
                if (mpServerLoadingMold == null)
                {
                    mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
                }
                mPostCount++;
                tMono.StartCoroutine(HttpImg3(url, tMono, tpSprite, ImgId, ImgReg, tType));
            }
        }
        else
        {
            if (mpServerLoadingMold == null)
            {
                mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
            }
            mPostCount++;
            tMono.StartCoroutine(HttpImg3(url, tMono, tpSprite, ImgId, ImgReg, tType));
        }
    }

    IEnumerator HttpImg3(string url, MonoBehaviour tMono, Image tpSprite, int ImgId, string ImgReg, int tType)
    {
        WWW www = new WWW(url);
        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        // Failure lowers the count and goes back through Img3, which checks the cache again before
        // the next attempt.
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            Img3(url, tMono, tpSprite, ImgId, ImgReg, tType);
        }
        else if (www.isDone && tpSprite != null)
        {
            Rect rect = new Rect(0, 0, www.texture.width, www.texture.height);
            // The sprite is set but its colour is left alone; the image is made visible only when
            // the whole batch ends.
            tpSprite.sprite = Sprite.Create(www.texture, rect, new Vector2(0.5f, 0.5f));

            Texture2D _tex = new Texture2D(www.texture.width, www.texture.height, TextureFormat.ARGB32, false);

            _tex.SetPixels(0, 0, www.texture.width, www.texture.height, www.texture.GetPixels());
            _tex.Apply();
            byte[] _bytes = _tex.EncodeToPNG();
            File.WriteAllBytes(Application.temporaryCachePath + "/" + ImgId + "_" + tType + ".png", _bytes);

            PlayerPrefs.SetString(ImgId.ToString() + "_" + tType, ImgReg);

            // mpImgList must exist here, set up by CreateImgList.
            mpImgList.Add(tpSprite);

            // Chaining the next download raises the count again before the zero check, so the
            // batch end is reached only once the queue has no live entries left.
            if (mPostCount > 0)
            {
                mPostCount--;
                StartImgLoading();
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    // Batch end: every collected image that still exists becomes visible at the
                    // same moment, then the list is released.
                    for (int i = 0; i < mpImgList.Count; i++)
                    {
                        if (mpImgList[i] != null)
                        {
                            mpImgList[i].color = new Vector4(255, 255, 255, 255);
                        }
                    }

                    mpImgList.Clear();
                    mpImgList = null;
                    mpServerLoadingMold.startDestroy();
                }
            }

        }
    }


    /// <summary>
    /// Same count and retry rules as Img, with the given panel also passed to the coroutine.
    /// </summary>
    public void Img2(string url, MonoBehaviour tMono, Image tpSprite, CFBUserPanel tpFBUserPanel)
    {

        if (mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }
        mPostCount++;
        tMono.StartCoroutine(HttpImg2(url, tMono, tpSprite, tpFBUserPanel));
    }

    IEnumerator HttpImg2(string url, MonoBehaviour tMono, Image tpSprite, CFBUserPanel tpFBUserPanel)
    {
        WWW www = new WWW(url);
        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            Img2(url, tMono, tpSprite, tpFBUserPanel);
        }
        else if (www.isDone && tpSprite != null)
        {
            Rect rect = new Rect(0, 0, www.texture.width, www.texture.height);
            tpSprite.sprite = Sprite.Create(www.texture, rect, new Vector2(0.5f, 0.5f));
            tpSprite.color = new Vector4(255, 255, 255, 255);
            // The panel's flag is set only after its sprite is in place.
            tpFBUserPanel.mIsImg = true;


            if (mPostCount > 0)
            {
                mPostCount--;
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
            }

        }
    }


    /// <summary>
    /// SpriteRenderer overload; it shares the count and retry rules of the Image overload further
    /// down.
    /// </summary>
    public void Sprite_(string url, MonoBehaviour tMono, SpriteRenderer tpSprite)
    {
        if (mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }

        mPostCount++;
        tMono.StartCoroutine(HttpSprite(url, tMono, tpSprite));
    }

    IEnumerator HttpSprite(string url, MonoBehaviour tMono, SpriteRenderer tpSprite)
    {
        WWW www = new WWW(url);
        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            Sprite_(url, tMono, tpSprite);
        }
        else if (www.isDone)
        {
            Debug.Log(tpSprite);
            if (tpSprite != null)
            {
                Debug.Log("됫나");
                Rect rect = new Rect(0, 0, www.texture.width, www.texture.height);
                tpSprite.sprite = Sprite.Create(www.texture, rect, new Vector2(0.5f, 0.5f));
                if (mPostCount > 0)
                {
                    mPostCount--;
                }

                if (mPostCount == 0)
                {
                    if (mpServerLoadingMold != null)
                    {
                        mpServerLoadingMold.startDestroy();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Image overload; unlike Img it leaves the image's colour as it was.
    /// </summary>
    public void Sprite_(string url, MonoBehaviour tMono, Image tpSprite)
    {
        if (mpServerLoadingMold == null)
        {
            mpServerLoadingMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingMold);
        }

        mPostCount++;
        tMono.StartCoroutine(HttpSprite(url, tMono, tpSprite));
    }

    IEnumerator HttpSprite(string url, MonoBehaviour tMono, Image tpSprite)
    {
        WWW www = new WWW(url);
        yield return tMono.StartCoroutine(CheckTimeOut(www, kTimeOutSec));
        if (www.error != null || !www.isDone)
        {
            mPostCount--;
            Sprite_(url, tMono, tpSprite);
        }
        else if (www.isDone && tpSprite != null)
        {
            Rect rect = new Rect(0, 0, www.texture.width, www.texture.height);
            tpSprite.sprite = Sprite.Create(www.texture, rect, new Vector2(0.5f, 0.5f));
            if (mPostCount > 0)
            {
                mPostCount--;
            }

            if (mPostCount == 0)
            {
                if (mpServerLoadingMold != null)
                {
                    mpServerLoadingMold.startDestroy();
                }
            }
        }
    }

    public IEnumerator CheckTimeOut(WWW twww, float tTimeout)
    {
        // Waits until the WWW finishes without error. After kTimeOutSec seconds with no progress
        // it either ends the wait, when mReTry is set (clearing it), or shows the loading-error
        // popup and polls every half second; since the loop also continues while error is
        // non-null, an errored request keeps it waiting until mReTry is set.
        float requestTime = Time.time;
        float tprogress = twww.progress;

        while (!twww.isDone || twww.error != null)
        {
            // Any progress change restarts the clock, e.g. progress stuck at 0.2 from t=10 trips
            // the limit at t=40, while a move to 0.3 at t=35 pushes the limit to t=65.
            if (tprogress != twww.progress)
            {
                tprogress = twww.progress;
                requestTime = Time.time;
            }

            if (Time.time - requestTime < tTimeout)
            {
                yield return null;
            }
            else
            {
                if (mReTry)
                {
                    mReTry = false;
                    break;
                }

                if (mpPFServerLoadingErrorMold == null)
                {
                    // The popup is kept in the field, so later timeouts reuse it instead of
                    // creating another.
                    mpPFServerLoadingErrorMold = Object.Instantiate(CGamePFDataMgr.GetInst().PFServerLoadingErrorMold);
                }

                yield return new WaitForSeconds(0.5f);
            }
        }

        yield return null;
    }
}
