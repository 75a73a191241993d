/*
 * Drives the two login paths up to the zone lookup. A guest click posts a get.zone request keyed
 * only by device id. A Facebook click logs in, then chains three Graph API calls (profile,
 * picture, friends) whose nested callbacks fill CGamePlayerMgr with picture URLs and a friend-id
 * list before posting get.zone with the Facebook id. OnGetZoneAns stores the zone answer and then
 * starts the LoginManager's login, opens name creation for a new member, or shows an error;
 * mpLoginManager must be set before any request, since the post URL comes from it.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class CLoginMold : MonoBehaviour
{
    public LoginManager mpLoginManager;
    /// <summary>
    /// Blocking background shown while the Facebook chain runs; the failure branches hide it again,
    /// and so does the Facebook zone request.
    /// </summary>
    public GameObject mpBackGround;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetLoginManager(LoginManager tpLoginManager)
    {
        mpLoginManager = tpLoginManager;
    }

    public void OnClickBtn_GuestLogin()
    {
        // Guest path: skips Facebook entirely and calls the parameterless overload, which sends no
        // id type or value.
        OnGetZoneReq();
    }

    public void BtnSound()
    {
        SoundController.Sound.Click();
    }

    public void OnClickBtn_facebookLogin()
    {
        mpBackGround.SetActive(true);

        // Overwrites the stored udid with an empty string up front; OnGetZoneReq(string) later
        // deletes this key and uuid outright.
        PlayerPrefs.SetString("udid", string.Empty);
        List<string> tpPremissions = new List<string>();
        // The three permission names are added as one comma-separated string, so the list holds a
        // single entry.
        tpPremissions.Add("email, public_profile, user_friends");
        
        FB.LogInWithReadPermissions(tpPremissions, delegate(ILoginResult result)
               {
                   // Only a successful login continues to /me; otherwise the else branch hides the
                   // background and shows an error popup.
                   if (result.Error == null)
                   {
                       FB.API("/me",
                                   HttpMethod.GET,
                                   delegate(IGraphResult tResult)
                                   {
                                       // The /me result tResult is captured by the later
                                       // callbacks, which read its id as the key for this player's
                                       // picture URL and as the Facebook id sent to get.zone.
                                       if (tResult.Error != null)
                                       {
                                           mpBackGround.SetActive(false);
                                           Debug.Log(tResult.Error);

                                           CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                                           tpErrorMsgMold.SetErrorMsg("페이스북 오류 입니다.\n 다시 요청해주세요.");
                                       }
                                       else
                                       {
                                           // Replaces the shared URL map on every Facebook login,
                                           // so the picture and friends calls fill a fresh map.
                                           CGamePlayerMgr.GetInst().mDICFBurl = new Dictionary<string, string>();
                                           FB.API("/me/picture?redirect=false",
                                                  HttpMethod.GET,  
                                                  delegate (IGraphResult tpictureResult)
                                                  {
                                                      // With redirect=false the picture request returns
                                                      // JSON, so ResultDictionary holds a data object with
                                                      // url and is_silhouette.
                                                      if (string.IsNullOrEmpty(tpictureResult.Error) && !tpictureResult.Cancelled)
                                                      {
                                                          IDictionary data = tpictureResult.ResultDictionary["data"] as IDictionary;
                                                          string url = data["url"] as string;
                                                          bool isSilhoutte = (bool)data["is_silhouette"];

                                                          // A default silhouette is stored as the string none
                                                          // instead of its URL, e.g. is_silhouette true for id
                                                          // 123 stores mDICFBurl["123"] = "none", and mFBmyUrl
                                                          // copies whatever was stored.
                                                          if (isSilhoutte == false)
                                                          {
                                                              CGamePlayerMgr.GetInst().mDICFBurl[tResult.ResultDictionary["id"].ToString()] = url;
                                                          }
                                                          else
                                                          {
                                                              CGamePlayerMgr.GetInst().mDICFBurl[tResult.ResultDictionary["id"].ToString()] = "none";
                                                          }
                                                          CGamePlayerMgr.GetInst().mFBmyUrl = CGamePlayerMgr.GetInst().mDICFBurl[tResult.ResultDictionary["id"].ToString()];
                                                      }
                                                      else
                                                      {

                                                          mpBackGround.SetActive(false);
                                                          Debug.Log(tpictureResult.Error);

                                                          // On a picture failure the popup is shown, but the
                                                          // friends request below still runs because it sits
                                                          // outside this if/else.
                                                          CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                                                          tpErrorMsgMold.SetErrorMsg("페이스북 오류 입니다.\n 다시 요청해주세요.");
                                                      }

                                                      FB.API("/me/friends?fields=name,id,picture", HttpMethod.GET, delegate (IGraphResult Result)
                                                      {
                                                          if (Result.Error != null)
                                                          {
                                                              mpBackGround.SetActive(false);
                                                              Debug.Log(Result.Error);

                                                              CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                                                              tpErrorMsgMold.SetErrorMsg("페이스북 오류 입니다.\n 다시 요청해주세요.");
                                                          }
                                                          else
                                                          {
                                                              // JsonUtility parses the raw friends JSON into
                                                              // CFBfriends; each entry's id, silhouette flag and
                                                              // URL are read below.
                                                              CFBfriends tpFBfriends = JsonUtility.FromJson<CFBfriends>(Result.RawResult.ToString()); ;
                                                              
                                                              StringBuilder tpStringBuilder = new StringBuilder();
                                                              // Builds a comma-joined id list and, in the same
                                                              // pass, records each friend's picture URL or none in
                                                              // the shared map.
                                                              for (int i = 0; i < tpFBfriends.data.Length; i++)
                                                              {
                                                                  tpStringBuilder.Append(tpFBfriends.data[i].id);
                                                                  tpStringBuilder.Append(",");
                                                                  if (tpFBfriends.data[i].picture.data.is_silhouette == false)
                                                                  {
                                                                      CGamePlayerMgr.GetInst().mDICFBurl[tpFBfriends.data[i].id] = tpFBfriends.data[i].picture.data.url;
                                                                  }
                                                                  else
                                                                  {
                                                                      CGamePlayerMgr.GetInst().mDICFBurl[tpFBfriends.data[i].id] = "none";
                                                                  }
                                                              }
                                                              CGamePlayerMgr.GetInst().mFBmFriends = string.Empty;
                                                              CGamePlayerMgr.GetInst().mFBmFriends = tpStringBuilder.ToString();
                                                              
                                                              // Removes the trailing comma left by the loop, e.g.
                                                              // ids 11 and 22 give "11,22," and become "11,22";
                                                              // with no friends the string is empty and left as
                                                              // is.
                                                              if(CGamePlayerMgr.GetInst().mFBmFriends.Length > 1)
                                                              {
                                                                  CGamePlayerMgr.GetInst().mFBmFriends = CGamePlayerMgr.GetInst().mFBmFriends.Substring(0, (CGamePlayerMgr.GetInst().mFBmFriends.Length - 1));
                                                              }
                                                              // Only this success branch reaches the zone request;
                                                              // a friends failure ends the chain after the error
                                                              // popup.
                                                              OnGetZoneReq(tResult.ResultDictionary["id"].ToString());
                                                          }
                                                      });
                                                  }
                                              );
                                       }
                                   });
                   }
                   else
                   {
                       mpBackGround.SetActive(false);
                       Debug.Log(result.Error);
                       CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                       tpErrorMsgMold.SetErrorMsg("페이스북 오류 입니다.\n 다시 요청해주세요.");
                   }
               });
    }

    // 게스트 로그인 Zone 요청
    public void OnGetZoneReq()
    {
        // Guest zone request: the body is one form field named data holding the ZoneReq JSON with
        // device id, app version, market and method get.zone, while idType and idValue stay unset.
        Dictionary<string, string> tpPostInfomation = null;

        tpPostInfomation = new Dictionary<string, string>();

        ZoneReq tpZoneReq = new ZoneReq();
        tpZoneReq.udid = SystemInfo.deviceUniqueIdentifier;
        tpZoneReq.version = Application.version;
        tpZoneReq.market = CGamePlayerMgr.GetInst().mMarket;
        tpZoneReq.method = "get.zone";

        string tpJson = string.Empty;
        tpJson = JsonUtility.ToJson(tpZoneReq);

        tpPostInfomation.Add("data", tpJson);
        // The answer goes to OnGetZoneAns, the same handler the Facebook path uses.
        CGameClient.GetInst().post(mpLoginManager.GetUrl(), tpPostInfomation, this, OnGetZoneAns);
    }

    // 페이스북 로그인 Zone 요청
    public void OnGetZoneReq(string tFid)
    {
        // Deletes both stored identity keys; OnJoinAns in CNameCreateMold later writes uuid or
        // udid depending on the join answer.
        PlayerPrefs.DeleteKey("uuid");
        PlayerPrefs.DeleteKey("udid");

        Dictionary<string, string> tpPostInfomation = null;

        tpPostInfomation = new Dictionary<string, string>();

        ZoneReq tpZoneReq = new ZoneReq();
        tpZoneReq.idType = "fid";
        tpZoneReq.idValue = tFid;
        // Storing the Facebook id here is what later makes CNameCreateMold's join request send
        // idType fid.
        CGamePlayerMgr.GetInst().mFBID = tFid;
        tpZoneReq.udid = SystemInfo.deviceUniqueIdentifier;
        tpZoneReq.version = Application.version;
        tpZoneReq.market = CGamePlayerMgr.GetInst().mMarket;
        tpZoneReq.method = "get.zone";
        
        string tpJson = string.Empty;
        tpJson = JsonUtility.ToJson(tpZoneReq);

        tpPostInfomation.Add("data", tpJson);

        // The background is hidden before the post, so it is not shown while the zone answer is
        // pending.
        mpBackGround.SetActive(false);

        Debug.Log(mpLoginManager.GetUrl());
        CGameClient.GetInst().post(mpLoginManager.GetUrl(), tpPostInfomation, this, OnGetZoneAns);
    }

    public void OnGetZoneAns(string tJsonString)
    {
        // The parsed answer stays in CGamePlayerMgr because CNameCreateMold reads its apiUrl and
        // zone for the nickname check and join requests.
        CGamePlayerMgr.GetInst().mZoneAns = JsonUtility.FromJson<ZoneAns>(tJsonString);
        // Status ok means an existing account: the LoginManager's login request starts and this
        // screen closes. A non-ok answer whose reason is no_member opens name creation and leaves
        // this screen open, and any other reason shows an error popup built from reason and
        // result.
        if (CGamePlayerMgr.GetInst().mZoneAns.status == "ok")
        {

            mpLoginManager.OnLoginReq();
            Close();
        }
        else if (CGamePlayerMgr.GetInst().mZoneAns.reason == "no_member")
        {
            mpLoginManager.mpNameCreateMold.Open();
            mpLoginManager.mpNameCreateMold.Create();
        }
        else
        {
            CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.SetErrorMsgZone(CGamePlayerMgr.GetInst().mZoneAns.reason, CGamePlayerMgr.GetInst().mZoneAns.result);
        }
    }
}
