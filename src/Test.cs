/*
 * A demo component that exercises the SDK from a scene. Start configures and initialises the
 * platform, echoes every platform event as a toast, logs in, and logs the channel id and base URL.
 * The button handlers show a debug console, or create an advert and then show it using layout
 * values typed into five input fields.
 */
using UnityEngine;
using SDK.Scripts.Utils;
using UnityEngine.UI;
using FrameWork.Scripts.Module;
using SimpleJson;
using SDK.Scripts.Plat;
using static SDK.Scripts.App.GameSDK;

public class Test : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        Utils.InitEnv();

        // Game id and version go to the constructor and are then assigned again on the fields with
        // the same numbers.
        SDKPlatCfg cfg = new SDKPlatCfg(35059, 101100);
        cfg.appKey = "YOUR_APP_KEY";
        cfg.appId = "YOUR_APP_ID";
        cfg.gameId = 35059;
        cfg.domain = "game-portal.example";
        cfg.gameVersion = 101100;
        cfg.channel = "vivo.game.YOUR_CHANNEL_ID";
        // This first read of GamePlat creates the platform object and, through Run, the persistent
        // App.
        GamePlat.Init(cfg);

        GamePlat.gamePlatEvent += delegate (string methonName, int code, string msg)
        {
            // Only the method name is shown; code and msg are not used.
            GamePlat.DoAction(platActionID.actionShowToast, "平台事件回调,方法为:" + methonName);
        };

        ModuleMgr.Module<GFW_Login>().Login(false, delegate (bool ret, UserInfo userInfo)
        {
            Debuger.Log("登录结果=" + userInfo.userId);
        });

        string channel = GamePlat.DoAction(platActionID.actionGetChannelId, string.Empty);
        Debug.Log("channel = " + channel);

        string baseUrl = GamePlat.DoAction(platActionID.actionGet_WebCommomUrlStr, string.Empty);
        Debug.Log("baseUrl = " + baseUrl);

    }


    public InputField input1;
    public InputField input2;
    public InputField input3;
    public InputField input4;
    public InputField input5;
    // Update is called once per frame
    void Update ()
    {
		
	}

    public void ClickPay()
    {
        Utils.Log(Screen.width.ToString());
        // The console is looked up by object name on every click.
        GameObject.Find("debugConsole").GetComponent<DebugConsole>().Show();
    }

    public void ClickAdvert()
    {
        Debuger.Log("广告测试");

        ModuleMgr.Module<GFW_Advert>().CreateAdvert("200001", delegate (bool ret, string adId, string adType, string extra, JsonObject o)
        {
            Debuger.Log(string.Format("视频广告,创建结果:{0},广告类型:{1}", ret, adType));

            JsonObject param = null;

            // All five fields are parsed before adType is checked, so each must hold a number even
            // when the type is not "1"; float.Parse throws otherwise.
            float x = float.Parse(input2.text);
            float y = float.Parse(input3.text);
            float width = float.Parse(input4.text);
            float height = float.Parse(input5.text);
            float fitMode = float.Parse(input1.text);

            // Only type "1" gets parameters. For example, inputs 1, 0, 0, 300, 200 give fitMode 1
            // and rect {x:0, y:0, width:300, height:200}; other types pass null.
            if (adType == "1")
            {
                param = new JsonObject();
                JsonObject rect = new JsonObject();
                rect.Add("x", x);
                rect.Add("y", y);
                rect.Add("width", width);
                rect.Add("height", height);

                param.Add("fitMode", fitMode);
                param.Add("rect", rect);
            }



            // Showing happens inside the creation callback, so it uses the adId reported by
            // creation.
            ModuleMgr.Module<GFW_Advert>().ShowAdvert(adId, param, delegate (int code, string id, JsonObject ob)
            {
                Debuger.Log("播放视频广告结果 : " + id);
            });
        },"1",string.Empty,string.Empty);

    }

}
