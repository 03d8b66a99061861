/*
 * Gives numeric codes for requests the game makes to the native platform layer and for
 * notifications coming back, all as members of one int-backed enum. Action codes run in hex from
 * 0x0001 to 0x009F with gaps. Video chat codes sit in a separate decimal block from 1000, and
 * event codes reuse the same numbers. Because C# allows several names on one value, an event and
 * an action with equal numbers are the same enum value. Comparisons, switch cases and casts cannot
 * tell them apart, and ToString on such a value may give either name.
 */
using System;

namespace SDK.Scripts.Plat
{
    //平台行为
    public enum platActionID
    {
        /// <summary>
        /// Action numbering begins at 1 rather than 0, so default(platActionID) is not an action;
        /// the only member equal to 0 is eventTimeoutDialog.
        /// </summary>
        actionCopyToClipboard = 0x0001,             //复制到剪贴板
        actionShowUrl = 0x0002,                     //跳转到url
        actionShockPhone = 0x0003,                  //手机震动
        actionShowToast = 0x0004,                   //显示提示框
        actionCommunity = 0x0005,                   //论坛
        actionExitGame = 0x0006,                    //退出游戏
        actionGetTime = 0x0007,                     //获取时间
        actionGetDate = 0x0008,                     //获取日期
        actionGetVersionName = 0x0009,              //获取游戏 versionName
        actionGetImei = 0x000a,                     //获取手机 IMEI
        actionGetChannelId = 0x000b,                //返回当前渠道号
        actionOpenBrowsers = 0x000c,                //调用系统浏览器打开对应链接
        actionConnectStatus = 0x000d,               //获取网络连接状态
        actionUpdate = 0x000e,                      //客户端升级
        actionNotifyPay = 0x000f,                   //支付通知
        actionMoreGame = 0x0010,                    //更多游戏点击消息
        actionAboutGame = 0x0011,                   //关于我们..
        actionMusicEnable = 0x0012,                 //音乐开关
        actionBindMobile = 0x0013,                  //绑定手机
        actionMobileOS = 0x0014,                    //获取系统版本
        actionMobileResolution = 0x0015,            //获取手机分辨率
        actionWifiStatus = 0x0016,                  //获取Wifi状态
        actionMobClickAgent = 0x0017,               //MobClickAgent
        actionBuyWithDlg = 0x0018,                  //购买计费点
        actionGetGameType = 0x0019,                 //获取游戏类型
        actionGetResPath = 0x001A,                  //获取资源目录
        actionGetLoginInfo = 0x001B,                //获取登录信息
        actionExistMoreGame = 0x001C,               //判断是否存在更多游戏服务器
        actionWebView = 0x001D,                     //web view
        actionSlideMenu = 0x001E,                   //侧滑菜单
        actionGetCoin = 0x001F,                     //获取单机游戏积分
        actionBrokenProtecked = 0x0020,             //检测是否有破解

        actionGameReport = 0x0021,                  //游戏统计
        actionPopWebView = 0x0022,                  //popup a webview 
        actionBuyDirect = 0x0023,                   //直接购买
        actionLangugang = 0x0024,                   //当前触摸的是哪个屏幕
        actionGetNetwork = 0x0025,                  //获取网络环境
        actionGetCarrier = 0x0026,                  //获取运营商
        actionSetLoginSuccess = 0x0027,             //是否已经登录
        actionGetGameVer = 0x0028,                  //获取游戏资源版本号，与平台服务器一致
        actionDataReport = 0x0029,                  //对接第三方游戏发送点击统计

        actionPayByOrders = 0x002A,                 //额度支付
        actionGetUsableBills = 0x002B,              //获取可用账单

        actionCallPhon = 0x002C,                    //打电话
        actionSendMsg = 0x002D,                     //发短信
        actionGetDownPath = 0x002E,                 //获取游戏内部下载路径

        actionSwitchMainAc = 0x002F,                //切换主Activity

        actionCanclePayByOrders = 0x0030,           //取消交易

        actionIsDrawerLocked = 0x0031,              //是否启用滑动菜单
        actionCanThirdPartyPay = 0x0032,            //判断是否关闭第三方支付接口
        actionBuyWithThirdParty = 0x0033,           //第三方接口支付

        actionOPEN_CAMERA = 0x0034,                 //打开相机照相
        actionCLEAN_WEBHEAD = 0x0035,               //清除WEB android头像

        actionGET_HEADPTAH = 0x0036,                //获取自定义头像
        actionGET_NewPlayerOption = 0x0037,         //新手引导

        actionGET_ALIPAY = 0x0038,                  //支付宝支付

        actionDefined_Head = 0x0039,                //自定义头像请求浏览器

        actionGet_WebItemCommomUrl = 0x003A,        //非Acitivity发送web commonurl
        actionGet_WebCommomUrlStr = 0x003B,         //返回web即时通讯commonurl字符串，用以进入即时通讯

        actionQueryGameFrindsInfo = 0x003C,         //获取玩家授权后的QQ微信游戏内好友信息
        actionSendToQQGameFriends = 0x003D,         //发送分享消息个qq游戏好友
        actionSendToWXGameFriedns = 0x003E,         //发送信息个微信游戏好友

        actionSendToQQ = 0x003F,                    //发送信息个qq个人
        actionSendToWX = 0x0040,                    //发送信息个微信个人
        actionSendToQQWithPhoto = 0x0041,           //发送带图片的QQ消息
        actionSendToWXWithPhoto = 0x0042,           //发送带图片的微信消息

        actionLoginBySDKName = 0x0043,              //通过SDK平台名称调用对应SDK平台登录

        /// <summary>
        /// The sequence skips 0x0044 and 0x0046. Casting such a number to this enum still succeeds,
        /// but it gives an unnamed value whose ToString is just the digits. The capital X in 0X0045
        /// is the same hexadecimal prefix.
        /// </summary>
        actionGarvoRaMoreGame = 0X0045,               //游戏系统更多点击事件

        actionExitGameCallBack = 0x0047,            //退出告知C#可以退出游戏

        actionGameShare = 0x004E,                   //游戏点击分享
        actionShopThirPay = 0x0055,                 //商城购买，通过第三方支付
        actionShopItenThirPay = 0x0056,             //商城购买道具(由SDK自行发货)，通过第三方支付
        actionThirdPayBySpecial = 0x0057,           //第三方精准出款

        actionNewLoginByYSDK = 0x0058,              //通过YSDK新登录系统来登录

        /// <summary>
        /// These three are declared out of order (0x0067, 0x0068, then 0x0064), but since every
        /// value is explicit, source order has no effect. 0x0067 and 0x0068 also equal
        /// eventPlatWebData and eventPlatPCBH below.
        /// </summary>
        actionPersistentDataPath = 0x0067,          //获取游戏动态资源更新目录
        actionBlockSize = 0x0068,                   //获取手机磁盘可用容量
        actionQueryPhoneType = 0x0064,              //查询手机平台typeIOS2，Android1
        /// <summary>
        /// 0x0074 is also the value of eventPlatCoinChange, so a raw 0x74 maps to both names.
        /// </summary>
        actionLoginYunWa = 0x0074,                  //云娃
        actionLogoutYunWa = 0x0075,                 //退出到状态
        actionRealName = 0x007d,                    //登录SDK实名认证

        actionBuiltGame = 0x0078,                   //获取当前 Bundle Version ShortVersio

        action_SetGameId = 0x007F,                  //上报gId
        action_SetGameVersion = 0x0080,             //上报游戏Version

        action_CreateAdvert = 0x0087,              //初始化合作商授权,
        action_ShowAdvert = 0x0088,                //显示广告
        action_RemoveAdvert = 0x008F,              //删除广告

        action_GetAdvertType = 0x009F,             //获取合作商类型

        //视频聊天行为
        actionViedoBase = 1000,                     //视频聊天行为基本ID
        /// <summary>
        /// Video chat actions use plain decimal 1001 to 1005, one above actionViedoBase at 1000.
        /// They sit well above the largest hex action, 0x009F (159), so the two action ranges never
        /// overlap.
        /// </summary>
        actionLoginViedo = 1001,                    //登录视频服务器
        actionOpenOtherViedo = 1002,                //打开用户视频
        actionOpenSelfViedo = 1003,                 //打开自己视频
        actionSearchUserlist = 1004,                //获取用户列表
        actionLogoutViedo = 1005, //退出视频系统

        //平台事件
        eventTimeoutDialog = 0,     //超时提示
        /// <summary>
        /// Event codes restart at 0, so eventGameVersion and eventMinSDKVersion hold the same
        /// values as actionCopyToClipboard and actionShowUrl. Code handling a raw number has to
        /// know from context whether it is an event or an action.
        /// </summary>
        eventGameVersion = 0x0001, //当前游戏本地版本
        eventMinSDKVersion = 0x0002, //游戏要求的最低sdk版本号
        eventPlatLabel = 0x0065,    //登录标识
        eventPlatData = 0x0066,     //平台数据
        eventPlatWebData = 0x0067,     //平台数据WEB
        eventPlatPCBH = 0x0068,     //获取平台传来的PCBH
        eventPlatPersonalized = 0x0069, //个性化设置
        eventPlayUsableBills = 0x006a, //账单信息
        eventPlayGET_GAME_COINS = 0x006b,   //查询账户游戏币消费记录
        eventPICTURE_STORAGE_PATH = 0x006c, //头像存储路径协议
        eventDEVICE_TOKEN = 0x006d, //获取token，存放在Kasa
        eventSHOW_PLAYING_USER_INFO = 0x006e,   //显示玩家信息
        eventLogoutByYSDK = 0x0070, //退出登录系统C#主动发起
        eventYunWaBuy = 0x0073, //云娃服务器密度价格次数
        eventPlatCoinChange = 0x0074,   //平台金币改变
        eventPlatRelationNotify = 0x0078, //平台关系回调
        eventPlatShareNotify = 0x0079, //平台分享游戏回调
        eventPlatPayStart = 0x007a, //支付开始
        /// <summary>
        /// eventPlatRealName (0x8E, 142) is listed before eventPlatLoginByYSDK (0x83, 131); the
        /// values, not the order, decide what each name means.
        /// </summary>
        eventPlatRealName = 0x008e, //认证相关
        eventPlatLoginByYSDK = 0x0083, //YSDK登录
        /// <summary>
        /// The advert events are written without padding: 0x91 is 145 and 0x92 is 146. These are
        /// near, but not equal to, the advert actions 0x0087 (135) and 0x0088 (136).
        /// </summary>
        event_CreateAdvert = 0x91,
        event_ShowAdvert = 0x92,

        /// <summary>
        /// Video events reuse 1000 to 1005, so each one equals the video action with the same
        /// number. For example, eventViedoState and actionLoginViedo are both 1001.
        /// </summary>
        eventViedoBase = 1000,        //视频基本行为
        eventViedoState = 1001,       //视频状态信息
        eventViedoLoginState = 1002,  //视频登录状态
        eventViedoNotice = 1003,       //超时提示
        eventViedoSearchBack = 1004,   //用户查询结果信息
        eventViedoTouch = 1005,       //视频系统被点击
    }
}
