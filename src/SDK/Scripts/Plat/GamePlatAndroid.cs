/*
 * Implements the platform calls on Android by invoking same-named Java methods on the current
 * Unity activity. Each call passes ListingName and the method name OnCallBack as the callback
 * target, plus a PlatcallBackType value cast to long. Every call runs inside Common.SafeCall.
 */
using SDK.Scripts.Utils;
using UnityEngine;

namespace SDK.Scripts.Plat
{
    public class GamePlatAndroid : BaseGamePlat
    {
        static AndroidJavaObject _jo = null;
        /// <summary>
        /// Caches the activity in a static field on first use, so all instances share it and later
        /// calls skip the lookup.
        /// </summary>
        private static AndroidJavaObject GetJavaObject()
        {
            if (_jo == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _jo;
        }

        AndroidJavaObject jo
        {
            get
            {
                return GetJavaObject();
            }
        }

        public override void Login(bool isGuest)
        {
            Common.SafeCall(() =>
            {
                jo.Call("login", ListingName, "OnCallBack", (long)PlatcallBackType.login);
            });
        }

        public override void SwitchAccount()
        {
            Common.SafeCall(() =>
            {
                jo.Call("switchAccount", ListingName, "OnCallBack", (long)PlatcallBackType.switchAccount);
            });
        }

        public override void Pay(string payInfo)
        {
            Common.SafeCall(() =>
            {
                jo.Call("pay", ListingName, "OnCallBack", payInfo, (long)PlatcallBackType.pay);
            });
        }

        /// <summary>
        /// This is the only call that returns a value directly, and the action id is sent as an
        /// int. actionResult stays empty unless the Java action call completes and assigns it.
        /// </summary>
        public override string DoAction(platActionID id, string str = "")
        {
            string actionResult = string.Empty;
            Common.SafeCall(() =>
            {
                actionResult = jo.Call<string>("action", ListingName, "OnCallBack", (int)id, str, (long)PlatcallBackType.action);
            });

            return actionResult;
        }
    }
}
