/*
 * Keeps one persistent Unity object that connects SDK utilities to the engine. When created, it
 * sends Debuger log events to Unity's Debug log and Prefs events to PlayerPrefs. Each frame it
 * calls Common's main-thread message dispatch. Strings passed to OnCallBack are logged and handed
 * to the platform object from GameSDK.
 */
using UnityEngine;
using SDK.Scripts.Utils;

namespace SDK.Scripts.App
{
    public class App : MonoBehaviour
    {
        private static App _instace = null;
        public static App Instance
        {
            get
            {
                return _instace;
            }
        }

        public static void CreateSDK(string sdkName)
        {
            GameObject app = new GameObject();
            app.name = sdkName;
            app.AddComponent<App>();
        }
        void Awake()
        {
            // A second App destroys its own GameObject, so only the first instance keeps the event
            // subscriptions and is returned by Instance.
            if (_instace != null)
            {
                Destroy(gameObject);
            }
            else
            {
                // Surviving scene loads keeps the subscriptions and the per-frame Update alive for
                // the whole session.
                DontDestroyOnLoad(gameObject);
                _instace = this;

                Debug.Log("启动SDK");
                Debuger.debugerEvent += delegate (string methonName, object msg)
                {
                    // Names are matched exactly and case-sensitively: "LogError" is the only key
                    // that starts with a capital, and any unmatched name is dropped without
                    // output.
                    switch (methonName)
                    {
                        case "log":
                        case "logDebug":
                            Log(msg);
                            break;
                        case "logWarning":
                            LogWarning(msg);
                            break;
                        case "LogError":
                            LogError(msg);
                            break;
                    }
                };

                Debug.Log("开启日志调试系统");

                // The handler always returns a string: for GET it is the stored value (or the
                // given value as the default), and for SET or any other type it is empty.
                Prefs.PrefsEvent += delegate (string type, string key, string value)
                {
                    if (type == "SET")
                    {
                        setItem(key, value);
                    }
                    else if (type == "GET")
                    {
                        return getItem(key, value);
                    }
                    return string.Empty;
                };

            }
        }

        // Update is called once per frame
        void Update()
        {
            Common.SendMessageByMainThread();
        }

        private static void Log(object msg)
        {
            Debug.Log(msg);
        }

        private static void LogWarning(object msg)
        {
            Debug.LogWarning(msg);
        }

        private static void LogError(object msg)
        {
            Debug.LogError(msg);
        }

        private static void setItem(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }
        private static string getItem(string key, string value)
        {
            // PlayerPrefs returns value as the default when the key has never been set.
            return PlayerPrefs.GetString(key, value);
        }

        private void OnCallBack(string msg)
        {
            Debuger.Log(string.Format("回调成功 {0}",msg));
            GameSDK.GamePlat.OnCallBack(msg);
        }

    }
}
