/*
 * Bridges the game to a platform in three parts. Init copies in a config, native actions go
 * through DoAction, and results come back as JSON strings to OnCallBack. OnCallBack decodes the
 * envelope into JsonData and routes it by method name to the login, pay or action handler. Each
 * handler raises gamePlatEvent with a fixed name, the numeric code and the raw data. A successful
 * login also stores the user id, the username and a password digest, and every login result
 * refreshes Channel. Subclasses override Login, SwitchAccount, Pay and DoAction, whose base
 * versions do nothing or return an empty string.
 */
using SDK.Scripts.Utils;

namespace SDK.Scripts.Plat
{
    /// <summary>
    /// Envelope of a native callback. errorCode arrives as a string and OnCallBack parses it to an
    /// int, while data is passed on unchanged.
    /// </summary>
    public class JsonData
    {
        public string methodName { get; set; }

        public int callbackId { get; set; }

        public string data { get; set; }

        public string errorCode { get; set; }
    }
    public class BaseGamePlat : IGamePlat
    {
        /// <summary>
        /// Subscribers receive the handler name (login, pay or action), the result code and the raw
        /// payload.
        /// </summary>
        public delegate void GamePlatDelegate(string methonName, int code, string msg);
        public event GamePlatDelegate gamePlatEvent;

        /// <summary>
        /// Prefixed to a password before hashing. This happens both when ParseLoginMsg stores the
        /// digest and when GamePlatWin hashes a configured password, so the two digests match.
        /// </summary>
        protected string PLAT_PWD_KEY = "YOUR_PLAT_PWD_KEY";

        /// <summary>
        /// Stores the name that Android calls pass as their callback receiver, so it must be set
        /// before Login, Pay or DoAction run there.
        /// </summary>
        public virtual void RegisterListing(string objectName)
        {
            ListingName = objectName;
        }

        /// <summary>
        /// The config is copied first because DoAction overrides read these properties. Game id and
        /// version are then sent as one-member JSON objects with the number as a string, so game id
        /// 7 becomes a gameId member holding "7".
        /// </summary>
        public virtual void Init(SDKPlatCfg cfg)
        {
            AppId = cfg.appId;
            GameId = cfg.gameId;
            Domain = cfg.domain;
            Channel = cfg.channel;
            GameVersion = cfg.gameVersion;
            Cfg = cfg;

            //init game id
            var jsonObject = new SimpleJson.JsonObject();
            jsonObject["gameId"] = GameId.ToString();
            var json = SimpleJson.SimpleJson.SerializeObject(jsonObject);
            DoAction(platActionID.action_SetGameId, json);

            //init game version
            jsonObject = new SimpleJson.JsonObject();
            jsonObject["gameVersion"] = GameVersion.ToString();
            json = SimpleJson.SimpleJson.SerializeObject(jsonObject);
            DoAction(platActionID.action_SetGameVersion, json);

            // Overwrites the channel just copied from cfg with what the platform reports. The base
            // DoAction reports an empty string, while GamePlatWin returns the current value and so
            // keeps it.
            UpdateChannel();
        }

        private void UpdateChannel()
        {
            //get a channel 
            Channel = DoAction(platActionID.actionGetChannelId, string.Empty);
            Debuger.Log("channel = " + Channel);
        }

        private string _listingName = string.Empty;
        private int _gameId;
        private int _gameVersion;
        private string _appId = "0";
        private string _domain = string.Empty;
        private string _channel = string.Empty;
        private SDKPlatCfg _cfg;

        private int _userId = 0;

        public virtual void Login(bool isGuest)
        {

        }

        public virtual void SwitchAccount()
        {
        }

        public virtual void Pay(string payInfo)
        {
        }

        /// <summary>
        /// The base handler only logs and returns an empty string, which Init and UpdateChannel
        /// then take as the result.
        /// </summary>
        public virtual string DoAction(platActionID id, string str = "")
        {
            Debuger.LogDebug("action = " + id + ",msg = " + str);
            return string.Empty;
        }

        public string ListingName
        {
            get
            {
                return _listingName;
            }
            set
            {
                _listingName = value;
            }
        }

        protected SDKPlatCfg Cfg
        {
            get
            {
                return _cfg;
            }
            set
            {
                _cfg = value;
            }
        }

        public string Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// 游戏版本
        /// </summary>
        public int GameVersion
        {
            get { return _gameVersion; }
            set { _gameVersion = value; }
        }

        /// <summary>
        /// App ID(每个app公司提供对应的唯一id)
        /// </summary>
        public string AppId
        {
            get { return _appId; }
            set { _appId = value; }
        }

        /// <summary>
        /// win 对应的唯一的 gameI d (unity  web 游戏)
        /// </summary>
        public int GameId
        {
            get { return _gameId; }
            set { _gameId = value; }
        }

        /// <summary>
        /// 获取域名
        /// </summary>
        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                _domain = value;
            }
        }

        /// <summary>
        /// 获取玩家id(hall登录玩家为之后才不为空)
        /// </summary>
        public int UserID
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        /// <summary>
        /// ios OnCallBackMessage,android OnCallBack -> objectname .name
        /// </summary>
        /// <param name="msg"></param>
        public void OnCallBack(string msg)
        {
            var data = Json.Deserialize<JsonData>(msg);
            var str = data.data;
            // errorCode is expected to be an integer string, since int.Parse throws on anything
            // else.
            var errorCode = int.Parse(data.errorCode);

            switch (data.methodName)
            {
                case "login":
                    OnLoginBack(errorCode, str);
                    break;
                case "pay":
                    OnPayBack(errorCode, str);
                    break;
                case "action":
                    OnEventBack(errorCode, str);
                    break;
                // switchAccount results go through the login handler, so subscribers see them as
                // login. Unknown method names are ignored.
                case "switchAccount":
                    OnLoginBack(errorCode, str);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// The login data is parsed and stored only on success, but subscribers are notified
        /// whatever the code.
        /// </summary>
        public void OnLoginBack(int code, string data)
        {
            if (code == (int)platcallbackResult.success)
            {
                ParseLoginMsg(data);
            }

            if (gamePlatEvent != null)
            {
                gamePlatEvent("login", code, data);
            }

            // Runs after the event, so subscribers still see the channel from before this login.
            UpdateChannel();
        }

        /// <summary>
        /// PraseLoginMag json："ret","timestamp","sign","userId","username","password"
        /// </summary>
        private bool ParseLoginMsg(string loginMsg)
        {
            var jsonObject = (SimpleJson.JsonObject)SimpleJson.SimpleJson.DeserializeObject(loginMsg);
            if (jsonObject != null)
            {
                // A missing ret counts as -1, so the message is rejected unless it carries a ret
                // of zero or more.
                int ret = -1;
                if(jsonObject.ContainsKey("ret"))
                {
                    ret = jsonObject["ret"].ToString().string2int();
                }

                if(ret < 0)
                {
                    Debuger.LogDebug("login plat faild ,ret = " + ret);
                    return false;  
                }
                
                
                // userId is optional; when it is absent, the previous UserID stays.
                if(jsonObject.ContainsKey("userId"))
                {
                    UserID = jsonObject["userId"].ToString().string2int(); 
                }

                string userName = string.Empty;
                string password = string.Empty;
                if (jsonObject.ContainsKey("username"))
                {
                    userName = jsonObject["username"].ToString();
                    // Saved for later, because GamePlatWin.Login falls back to this value when the
                    // config has no username.
                    Prefs.SetItem("plat_username", userName);
                }

                if (jsonObject.ContainsKey("password"))
                {
                    password = jsonObject["password"].ToString();
                    // Only the digest that the web login sends is kept, never the password itself.
                    Prefs.SetItem("plat_password", MD5.GetMD5(PLAT_PWD_KEY + password));
                }
            }
            // Also reached when the message does not deserialize to an object, in which case
            // nothing is stored.
            return true;
        }

        public void OnPayBack(int code, string data)
        {
            if (gamePlatEvent != null)
            {
                gamePlatEvent("pay", code, data);
            }
        }

        public void OnEventBack(int code, string data)
        {
            if (gamePlatEvent != null)
            {
                gamePlatEvent("action", code, data);
            }
        }


    }

    /// <summary>
    /// Platform settings passed to Init. userName and pwd are read only by GamePlatWin.Login, and
    /// appKey only by its sign.
    /// </summary>
    public struct SDKPlatCfg
    {
        public string appKey; //游戏对应的唯一键
        public string appId; //获取app的ID
        public int gameId; //游戏id
        public int gameVersion; //游戏版本
        public string domain; //请求域名
        public string channel; //渠道id
        public string userName; //用户名(账号)
        public string pwd; //密码(账号密码登录)

        /// <summary>
        /// A struct constructor must assign every field. appId defaults to the game id as text and
        /// channel to "test", so (7, 3) gives appId "7".
        /// </summary>
        public SDKPlatCfg(int game_id, int game_version)
        {
            gameId = game_id;
            gameVersion = game_version;
            appKey = string.Empty;
            appId = game_id.ToString();
            domain = string.Empty;
            channel = "test";
            userName = string.Empty;
            pwd = string.Empty;
        }
    }
}
