/*
 * These checks exercise the SDK layer against JavaSide, which records every action sent to it and
 * answers login, pay and ad requests after a few frames. They cover SDK init, login, pay, adverts,
 * malformed callbacks, and the Windows platform, which goes over HTTP. The last test points
 * HttpClient's default proxy at a loopback listener so that the outgoing request can be captured
 * and answered with an error.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using FrameWork.Scripts.Module;
using SDK.Scripts.App;
using SDK.Scripts.Plat;
using SDK.Scripts.Utils;
using UnityEngine;
using Xunit;

public class KitTests
{
    [Fact]
    public void InitReportsTheGameAndReadsTheChannel()
    {
        Fresh.Start();
        // The channel is set before InitSDK so that GamePlat.Channel reads it during init.
        JavaSide.channel = "store-7";
        Utils.InitSDK();
        // Init sends game id 35059 and version 101100 as separate JSON actions.
        Assert.Contains((int)platActionID.action_SetGameId + " {\"gameId\":\"35059\"}", JavaSide.actions);
        Assert.Contains((int)platActionID.action_SetGameVersion + " {\"gameVersion\":\"101100\"}", JavaSide.actions);
        Assert.Equal("store-7", GameSDK.GamePlat.Channel);

        Debuger.Log("kit line");
        Assert.Contains("kit line", Debug.lines);
        // Prefs writes through to PlayerPrefs under the same key, so both readers see "guest".
        Prefs.SetItem("plat_username", "guest");
        Assert.Equal("guest", PlayerPrefs.GetString("plat_username"));
        Assert.Equal("guest", Prefs.GetItem("plat_username"));
    }

    [Fact]
    public void LoginAnsweredByTheJavaSideReachesTheCallbackWithTheUser()
    {
        Fresh.Start();
        Utils.InitEnv();
        bool? ok = null;
        int userId = 0;
        // The callback is not invoked synchronously. It runs only once the answer is pumped by the
        // frames below.
        GameSDK.ModuleMgr.Module<GFW_Login>().Login(true, (ret, info) => { ok = ret; userId = info.userId; });
        Assert.Null(ok);
        Host.Frames(2);
        Assert.True(ok);
        Assert.True(userId > 0);
        Assert.Equal(userId, GameSDK.GamePlat.UserID);
    }

    [Fact]
    public void PayIsAnsweredUnpaid()
    {
        Fresh.Start();
        Utils.InitEnv();
        bool? paid = null;
        // The item starts with id 5, so the -1 below proves the callback replaced it with the
        // unpaid answer.
        ItemInfo item = new ItemInfo(5);
        GameSDK.ModuleMgr.Module<GFW_Pay>().Pay(7, 1, "coins", "pack", 6, null, (ret, info) => { paid = ret; item = info; });
        Host.Frames(2);
        Assert.False(paid);
        Assert.Equal(-1, item.id);
    }

    [Fact]
    public void AnAdIsCreatedShownAndClosed()
    {
        Fresh.Start();
        Utils.InitEnv();
        var codes = new List<int>();
        // Over a full video playback, the callback receives exactly codes 1 and then 3, both for
        // ad 100002.
        Utils.PlayAdvert("100002", "4", (code, adId, obj) => { codes.Add(code); Assert.Equal("100002", adId); });
        Host.Frames(JavaSide.videoFrames + 3);
        Assert.Equal(new[] { 1, 3 }, codes);
    }

    [Fact]
    public void UnknownMessagesAndFailedLoginPayloads()
    {
        Fresh.Start();
        Utils.InitEnv();
        var results = new List<bool>();
        var login = GameSDK.ModuleMgr.Module<GFW_Login>();
        login.Login(true, (ret, info) => results.Add(ret));
        // A callback whose methodName is not login is ignored. Login payloads with error code 1
        // and ret -1, or error code 2 with plain text, each report false and leave UserID at 0.
        GameSDK.GamePlat.OnCallBack("{\"methodName\":\"other\",\"errorCode\":\"1\",\"data\":\"\"}");
        Assert.Empty(results);
        GameSDK.GamePlat.OnCallBack("{\"methodName\":\"login\",\"errorCode\":\"1\",\"data\":\"{\\\"ret\\\":-1}\"}");
        GameSDK.GamePlat.OnCallBack("{\"methodName\":\"login\",\"errorCode\":\"2\",\"data\":\"cancelled\"}");
        Assert.Equal(new[] { false, false }, results);
        Assert.Equal(0, GameSDK.GamePlat.UserID);
    }

    [Fact]
    public void WinPlatformLoginFailsChannelUrlAndPay()
    {
        Fresh.Start();
        Utils.InitEnv();
        // Port 0 lets the system pick a free port. The task reads one request line and answers
        // 502, so every HTTP call the platform makes fails.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string request = null;
        System.Threading.Tasks.Task.Run(() =>
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                request = new System.IO.StreamReader(stream).ReadLine();
                var answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\n\r\n");
                stream.Write(answer, 0, answer.Length);
            }
        });
        System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        var win = new GamePlatWin();
        var cfg = new SDKPlatCfg(35059, 101100);
        cfg.domain = "game-portal.example";
        cfg.channel = "pc";
        win.Init(cfg);
        var events = new List<string>();
        win.gamePlatEvent += (method, code, msg) => events.Add(method + " " + code);

        // The channel comes straight from the config, and the web query string starts with the
        // user, game and version values from SDKPlatCfg.
        Assert.Equal("pc", win.DoAction(platActionID.actionGetChannelId));
        Assert.StartsWith("userId=0&gameId=35059&chargeGameId=35059&gameVersion=101100&appId=35059", win.DoAction(platActionID.actionGet_WebCommomUrlStr));
        // On this platform, pay raises a "pay" event with code 1 synchronously.
        win.Pay("{\"goodsid\":1}");
        Assert.Equal("pay 1", events[0]);

        // A successful login answer stores the username and the MD5 of the key prefix plus the
        // password, never the plain password.
        win.OnLoginBack(1, "{\"ret\":1,\"userId\":5,\"username\":\"u\",\"password\":\"s3cret\"}");
        Assert.Equal("u", Prefs.GetItem("plat_username"));
        Assert.Equal(MD5.GetMD5("YOUR_PLAT_PWD_KEY" + "s3cret"), Prefs.GetItem("plat_password"));
        win.Login(true);
        // The loop polls up to 600 times 10 ms while pumping frames, until the login event has
        // arrived as the third event.
        for (int i = 0; i < 600 && events.Count < 3; i++)
        {
            System.Threading.Thread.Sleep(10);
            Host.Frame();
        }
        listener.Stop();
        // A CONNECT to port 443 shows that the login goes over HTTPS to "wegame." plus the
        // configured domain. The 502 then yields login code 0.
        Assert.StartsWith("CONNECT wegame.game-portal.example:443", request);
        Assert.Equal("login 0", events[2]);
    }
}
