// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a plain sign-in service that prints what
// it is asked. The setting FB_USER ("id:name[;friendId:friendName...]") names the local test user:
// with it the login succeeds and the Graph calls answer from that user; without it the login
// answers with an Error. Callbacks run at once. As the SDK keeps its access token on the device, the
// sign-in is kept in PLAYER_DATA/facebook-session until LogOut.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;
using UnityEngine.StandIn;

namespace Facebook.Unity
{
    public static class FB
    {
        private static string SessionFile
        {
            get { return System.IO.Path.Combine(Settings.DataDir, "facebook-session"); }
        }

        private static string mUserId
        {
            get { return System.IO.File.Exists(SessionFile) ? System.IO.File.ReadAllText(SessionFile) : null; }
            set
            {
                if (value == null)
                    System.IO.File.Delete(SessionFile);
                else
                    System.IO.File.WriteAllText(SessionFile, value);
            }
        }

        public static bool IsLoggedIn
        {
            // Reads the session file, not the token, so after a restart this is true while
            // AccessToken.CurrentAccessToken stays null; the SDK counts a user as logged in only
            // with a current, unexpired token.
            get { return mUserId != null; }
        }

        public static void Init(InitDelegate onInitComplete)
        {
            Debug.Log("[Facebook] Init");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Debug.Log("[Facebook] LogInWithReadPermissions " + (permissions == null ? "" : string.Join(",", permissions)));
            FBResult tResult = new FBResult();
            string[] tUser = ReadUsers();
            if (tUser == null)
            {
                tResult.Error = "Facebook login failed: no test user (FB_USER is not set)";
            }
            else
            {
                mUserId = (string)User(tUser[0])["id"];
                // The token holds only the user id, with none of the token string, expiry or
                // granted permissions that the SDK's token carries.
                AccessToken.CurrentAccessToken = new AccessToken(mUserId);
                tResult.AccessToken = AccessToken.CurrentAccessToken;
                Dictionary<string, object> tDic = new Dictionary<string, object>();
                tDic["user_id"] = mUserId;
                tResult.SetResult(tDic);
            }
            Answer(callback, tResult);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            Debug.Log("[Facebook] API " + method + " " + query);
            FBResult tResult = new FBResult();
            string[] tUsers = ReadUsers();
            // Only the path is matched: the query string and the HTTP method are ignored, so any
            // fields or limits asked for change nothing, unlike the Graph API.
            string tPath = query.Split('?')[0];
            if (!IsLoggedIn || tUsers == null)
            {
                tResult.Error = "Facebook Graph API: not logged in";
            }
            else if (tPath == "/me")
            {
                tResult.SetResult(User(tUsers[0]));
            }
            else if (tPath == "/me/picture")
            {
                Dictionary<string, object> tDic = new Dictionary<string, object>();
                tDic["data"] = Picture();
                tResult.SetResult(tDic);
            }
            else if (tPath == "/me/friends")
            {
                List<object> tFriends = new List<object>();
                for (int i = 1; i < tUsers.Length; i++)
                {
                    Dictionary<string, object> tFriend = User(tUsers[i]);
                    Dictionary<string, object> tPicture = new Dictionary<string, object>();
                    tPicture["data"] = Picture();
                    tFriend["picture"] = tPicture;
                    tFriends.Add(tFriend);
                }
                Dictionary<string, object> tSummary = new Dictionary<string, object>();
                tSummary["total_count"] = tFriends.Count;
                Dictionary<string, object> tDic = new Dictionary<string, object>();
                tDic["data"] = tFriends;
                tDic["summary"] = tSummary;
                tResult.SetResult(tDic);
            }
            else
            {
                tResult.Error = "Facebook Graph API: unknown query " + query;
            }
            Answer(callback, tResult);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("[Facebook] AppRequest " + title + ": " + message);
            FBResult tResult = new FBResult();
            Dictionary<string, object> tDic = new Dictionary<string, object>();
            // No dialog shows and nothing is sent, even when logged out; recipients and filters
            // are ignored, and the result has a request id but no recipient list.
            tDic["request"] = "0";
            tResult.SetResult(tDic);
            Answer(callback, tResult);
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[Facebook] FeedShare " + link);
            FBResult tResult = new FBResult();
            Dictionary<string, object> tDic = new Dictionary<string, object>();
            tDic["id"] = "0";
            tResult.SetResult(tDic);
            Answer(callback, tResult);
        }

        public static void LogOut()
        {
            Debug.Log("[Facebook] LogOut");
            mUserId = null;
            AccessToken.CurrentAccessToken = null;
        }

        private static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            if (callback != null)
            {
                callback(result);
            }
        }

        // FB_USER: "id:name[;friendId:friendName...]", one entry per user, the first is the player.
        private static string[] ReadUsers()
        {
            string tSetting = Settings.Get("FB_USER", null);
            if (string.IsNullOrEmpty(tSetting))
            {
                return null;
            }
            return tSetting.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static Dictionary<string, object> User(string entry)
        {
            int tColon = entry.IndexOf(':');
            Dictionary<string, object> tDic = new Dictionary<string, object>();
            tDic["id"] = tColon < 0 ? entry : entry.Substring(0, tColon);
            tDic["name"] = tColon < 0 ? entry : entry.Substring(tColon + 1);
            return tDic;
        }

        // No profile pictures here: the default silhouette.
        private static Dictionary<string, object> Picture()
        {
            Dictionary<string, object> tDic = new Dictionary<string, object>();
            tDic["height"] = 50;
            tDic["is_silhouette"] = true;
            tDic["url"] = "";
            tDic["width"] = 50;
            return tDic;
        }

        internal static string ToJson(Dictionary<string, object> dic)
        {
            JsonSerializerOptions tOptions = new JsonSerializerOptions();
            tOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            return JsonSerializer.Serialize(dic, tOptions);
        }
    }
}
