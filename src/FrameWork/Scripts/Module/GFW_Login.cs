/*
 * Runs the platform login and turns its reply into a UserInfo. Login stores the callback and asks
 * the platform to log in. The platform answers through gamePlatEvent with the name "login", and
 * OnEventBack treats it as success only when the code is 1 and ParseLoginMsg accepts the data.
 * Parsed fields accumulate in one _userInfo held by the module, and the callback gets a copy of it
 * whether or not the login succeeded.
 */
using SDK.Scripts.App;
using SDK.Scripts.Module;
using SDK.Scripts.Plat;
using SDK.Scripts.Utils;
using SimpleJson;

namespace FrameWork.Scripts.Module
{
    /// <summary>
    /// Passed by value, so a callback's copy does not change when the module later parses another
    /// login.
    /// </summary>
    public struct UserInfo
    {
        public UserInfo(int id=0)
        {
            userId = id;
            gender = 0;
            headIndex = 0;
            nickName = string.Empty;
            language = string.Empty;
            picUrl = string.Empty;
            platCoin = 0;
            openId = string.Empty;
            timeExpire = 0;
            deviceToken = string.Empty;
            loginInfo = null;
        }

        public int userId { get; set; }

        public int gender { get; set; }

        public int headIndex { get; set; }

        public string nickName { get; set; }

        public string language { get; set; }

        public string picUrl { get; set; }

        public float platCoin { get; set; }

        public string openId { get; set; }

        public long timeExpire { get; set; }

        public string deviceToken { get; set; }

        public JsonObject loginInfo { get; set; }
    }

    public class GFW_Login : BaseModule
    {
        public delegate void LoginFunc(bool ret, UserInfo userInfo);

        private enum CallBackCode
        {
            BACK_FAILED = 0,//登录失败
            BACK_SUCCESS = 1,//登录成功
            BACK_CANCLE = 2,//登录取消
        }

        LoginFunc _loginBack = null;//登录返回

        UserInfo _userInfo;

        public GFW_Login()
        {
            // new UserInfo() uses the struct's default zeroing, not the int id=0 constructor, so
            // its string fields start as null rather than empty.
            _userInfo = new UserInfo();
            GameSDK.GamePlat.gamePlatEvent += OnEventBack;
        }

        void OnEventBack(string methonName, int code, string data)
        {
            if(methonName == "login")
            {
                bool bSuccess = code == (int)CallBackCode.BACK_SUCCESS;
                if (bSuccess)
                {
                    if (ParseLoginMsg(data))
                    {
                        Debuger.LogDebug("登录成功:" + _userInfo.userId);
                        
                    }
                    else
                    {
                        bSuccess = false;
                        Debuger.LogDebug("登录失败");
                    }
                }
                else
                {
                    bSuccess = false;
                    Debuger.LogDebug("登录失败:" + data);
                }
                // The callback is kept after use, so every later login event calls it again until
                // Login is called with another one; on failure it still gets the last stored user
                // info.
                if (_loginBack != null)
                    _loginBack(bSuccess,_userInfo);
            }
        }
        //解析 登录消息
        protected bool ParseLoginMsg(string loginMsg)
        {
            JsonObject js = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(loginMsg);
            if(js!=null)
            {
                //首先判断 Returncode
                int returnCode = -1;
                // A missing ret leaves -1, which counts as failure like any value other than 1.
                if (js.ContainsKey("ret"))
                    returnCode = Util.string2int(js["ret"].ToString());

                if (returnCode != 1)
                {
                    Debuger.LogDebug("login plat faild ret = " + returnCode);
                    return false;
                }

                // Each field is copied only when its key is present, so an absent key keeps the
                // value from an earlier login.
                if (js.ContainsKey("userId"))
                    _userInfo.userId = Util.string2int(js["userId"].ToString());

                if (js.ContainsKey("time"))
                    _userInfo.timeExpire = Util.string2long(js["time"].ToString());

                // Only "F" gives 0; any other value, e.g. "M", gives 1.
                if (js.ContainsKey("gender"))
                    _userInfo.gender = js["gender"].ToString() == "F" ? 0 : 1;

                if (js.ContainsKey("accountName"))
                    _userInfo.nickName = js["accountName"].ToString();

                if (js.ContainsKey("icon"))
                    _userInfo.headIndex = Util.string2int(js["icon"].ToString());

                if (js.ContainsKey("iconUrl"))
                    _userInfo.picUrl = js["iconUrl"].ToString();

                if (js.ContainsKey("deviceToken"))
                    _userInfo.deviceToken = js["deviceToken"].ToString();

                if (js.ContainsKey("platCoin"))
                    _userInfo.platCoin = Util.string2float(js["platCoin"].ToString());

                // The whole parsed reply is kept so callers can read keys not copied above.
                _userInfo.loginInfo = js;
                return true;
            }
            else
            {
                return false;
            }
        }

        //登录调用
        public void Login(bool isGuest, LoginFunc cb=null)
        {
            _loginBack = cb;
            LoginWeb(isGuest);
        }

        //走web 登录
        void LoginWeb(bool isGuest)
        {
            GameSDK.GamePlat.Login(isGuest);
        }
    }
}
