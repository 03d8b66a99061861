/*
 * Implements the platform on Windows without native code. Login becomes an HTTPS GET to the
 * configured domain carrying a signed query string, and its response is fed into the shared
 * OnLoginBack. Pay reports success at once. DoAction answers locally for the channel and the web
 * query string and returns empty for every other id. Credentials come from the config, or else
 * from the values a previous successful login stored in Prefs.
 */
using SDK.Scripts.Utils;

namespace SDK.Scripts.Plat
{
    public class GamePlatWin : BaseGamePlat
    {
        string loginNoteFormat = "guest={0}&channel={1}&gameId={2}&gameVersion={3}&time={4}&sign={5}&username={6}&pwd={7}";
        public override void Login(bool isGuest)
        {
            var timeStamp = Timer.GetTimeStamp();
            // An empty config value falls back to the saved username, or to the saved password
            // digest.
            string username = Cfg.userName == string.Empty ? Prefs.GetItem("plat_username") : Cfg.userName;

            string pwd = Cfg.pwd == string.Empty ? Prefs.GetItem("plat_password") : Cfg.pwd;
            int guest = 1;
            // guest is 1 unless both username and password are available, and then it is 2. Only a
            // password taken from the config is hashed here, because the saved one is already a
            // digest.
            if (username != string.Empty && pwd != string.Empty)
            {
                guest = 2;
                if (Cfg.pwd != string.Empty)
                {
                    pwd = MD5.GetMD5(PLAT_PWD_KEY + pwd);
                }
            }

            var sign = GetSecretSign(guest, pwd, timeStamp,username,Cfg.appKey); //对登录信息进行加密

            // The username is URL-escaped in the query, but the sign is computed over the raw
            // username.
            var loginInfo = string.Format(loginNoteFormat, guest, Channel, GameId, GameVersion, timeStamp, sign, System.Uri.EscapeDataString(username), pwd);

            ReqWebLogin(loginInfo);
        }

        public override void Pay(string payInfo)
        {
            OnPayBack((int)platcallbackResult.success, payInfo);
        }

        public override string DoAction(platActionID id, string str = "")
        {
            Debuger.LogDebug("action = " + id + ",msg = " + str);
            switch (id)
            {
                // Returning the current Channel means UpdateChannel keeps the value copied from
                // the config.
                case platActionID.actionGetChannelId:
                    return Channel;
                case platActionID.actionGet_WebCommomUrlStr:
                    var webCmmonUrl = string.Format(
                        "userId={0}&gameId={1}&chargeGameId={2}&gameVersion={3}&appId={4}&supportType=1&channel={5}&apkVersion=100010&sdkVersion=100010&device=iphone-X&imei=&imsi=0&iccid=0&carrier=0&osInfo=&network=WIFI&radius=0&latitude=0&lontitude=0", UserID,GameId,GameId,GameVersion,AppId,Channel);

                    return webCmmonUrl;
                default:
                    break;
            }

            return string.Empty;
        }

        public string GetSecretSign(int guest, string pwd, long time,string userName, string appKey)
        {
            // Concatenates the fields without separators and then hashes and lowercases the
            // result. For example, channel test, game 7, version 3, guest 1, empty pwd, time 1234,
            // user u1 and appKey k give test7311234u1k before hashing.
            var secretString = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", Channel, GameId, GameVersion, guest, pwd, time,userName, appKey);
            secretString = MD5.GetMD5(secretString);
            secretString = secretString.ToLower();
            return secretString;
        }

        private void ReqWebLogin(string loginNote)
        {

            string url = "https://wegame." + Domain + "/user/h5Login";
            url += "?" + loginNote;
            // Only the part before the query is logged, which keeps the password digest and the
            // sign out of the log.
            Debuger.LogDebug("req login web url = " + url.Split('?')[0]);

            HttpClient.Request(url, string.Empty, LoginBack, "GET", true);
            
        }

        /// <summary>
        /// Maps the HTTP outcome onto the success or faild code, so web logins reach subscribers
        /// the same way native ones do.
        /// </summary>
        private void LoginBack(HttpClient.WebData data)
        {
            Debuger.LogDebug("web login back = " + data.msg);
            if(data.isSuccess)
            {
                OnLoginBack((int)platcallbackResult.success, data.msg);
            }
            else
            {
                OnLoginBack((int)platcallbackResult.faild, data.msg);
            }
        }
    }


}
