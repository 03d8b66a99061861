/*
 * A static entry point that builds the SDK lazily the first time it is used. Reading either
 * property calls Run, which creates the App object and sets debug logging. Because of _hasRun,
 * that setup happens only once. ModuleMgr builds a ModuleManager, and GamePlat builds the Android
 * platform object and registers it under the SDK object's name.
 */
using SDK.Scripts.Module;
using UnityEngine;
using SDK.Scripts.Utils;
using SDK.Scripts.Plat;

/// <summary>
/// 新创建游戏sdk静态主类，由于该SDK由unity调用，故而需统一该SDK的接口
/// </summary>

namespace SDK.Scripts.App
{
    public static class GameSDK
    {
        #region 私有集合
        private static ModuleManager _moduleManager;
        private static BaseGamePlat _gamePlat; //平台sdk管理 
        private static bool _hasRun = false; //是否已经运行
        #endregion

        #region 私有静态函数
        private static string Run()
        {
            const string sdkName = "GameSDK";
            // Reading both properties calls Run twice, but only the first call creates an App.
            // Every call still returns the name so GamePlat can register with it.
            if (_hasRun == false)
            {
                _hasRun = true;
                App.CreateSDK(sdkName);
                Debuger.SetLogType(Debuger.LogType.debug);
            }
            return sdkName;
        }
        #endregion

        #region 公有静态属性

        /// <summary>
        /// 模块提供接口类，该管理模块为一个类，内含各个模块自定义类
        /// </summary>
        public static ModuleManager ModuleMgr
        {
            get
            {
                if (_moduleManager == null)
                {
                    Run();
                    _moduleManager = new ModuleManager();
                }
                return _moduleManager;
            }
        }

        /// <summary>
        /// gamesdk对外接口类，为一个接口类(BaseGamePlat)，用于调用实际平台接口
        /// </summary>
        public static BaseGamePlat GamePlat
        {
            get
            {
                if (_gamePlat == null)
                {
                    // The Android implementation is chosen here on every platform, with no runtime
                    // check.
                    _gamePlat = new GamePlatAndroid();
                    _gamePlat.RegisterListing(Run());
                }
                return _gamePlat;
            }
        }
        #endregion
    }
}
