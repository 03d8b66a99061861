// Stand-in for the phone's Java side of the platform kit (not its code), reached through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity. It answers as the kit's Java
// side would, on a later frame, by sending {"methodName", "errorCode", "data"} to the listener
// object's callback (Unity's UnitySendMessage): a guest sign-in for login and switchAccount, pay
// unpaid unless a test sets JavaSide.paid, ads created and shown (or not shown where a test clears
// JavaSide.adShown), and the channel. Other actions are logged and return "".
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>What the stand-in Java side answers; only tests change these.</summary>
    public static class JavaSide
    {
        public static bool paid;
        public static bool adShown = true;
        public static string channel = "default";
        /// <summary>Frames from an ad's start to its close.</summary>
        public static int videoFrames = 60;
        public static readonly List<string> actions = new List<string>();
    }

    public class AndroidJavaObject
    {
        struct Message
        {
            public int due;
            public string listener, method, json;
        }

        static readonly List<Message> pending = new List<Message>();

        public void Call(string methodName, params object[] args) { Call<string>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)(object)Answer(methodName, args);
        }

        protected virtual string Answer(string methodName, object[] args) { return ""; }

        internal static void Send(object[] args, string methodName, int errorCode, object data, int delay = 1)
        {
            var json = JsonConvert.SerializeObject(new { methodName, errorCode = errorCode.ToString(), data = data is string ? data : JsonConvert.SerializeObject(data) });
            pending.Add(new Message { due = Time.frameCount + delay, listener = (string)args[0], method = (string)args[1], json = json });
        }

        internal static void Deliver()
        {
            foreach (var m in pending.ToArray())
            {
                if (m.due > Time.frameCount) continue;
                pending.Remove(m);
                var listener = GameObject.Find(m.listener);
                if (listener != null) listener.SendMessage(m.method, m.json);
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            JavaSide.actions.Clear();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)(AndroidJavaObject)new Activity();
        }
    }

    class Activity : AndroidJavaObject
    {
        const int CreateAdvert = 0x0087, ShowAdvert = 0x0088, GetChannelId = 0x000b;
        const int CreateAdvertEvent = 0x91, ShowAdvertEvent = 0x92;

        protected override string Answer(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "login":
                case "switchAccount":
                    Send(args, methodName, 1, new { ret = 1, userId = GuestId() });
                    return "";
                case "pay":
                    Send(args, "pay", JavaSide.paid ? 1 : 0, JavaSide.paid ? (string)args[2] : "");
                    return "";
                case "action":
                    return Action(args, (int)args[2], (string)args[3]);
            }
            return "";
        }

        string Action(object[] args, int id, string str)
        {
            JavaSide.actions.Add(id + " " + str);
            var info = id == CreateAdvert || id == ShowAdvert ? JObject.Parse(str) : null;
            switch (id)
            {
                case GetChannelId:
                    return JavaSide.channel;
                case CreateAdvert:
                    Send(args, "action", CreateAdvertEvent, new { placementId = info["placementId"], ret = 1, adType = info["appAdTypes"], callbackExtra = info["appExtra"] });
                    return "";
                case ShowAdvert:
                    if (!JavaSide.adShown)
                    {
                        Send(args, "action", ShowAdvertEvent, new { placementId = info["placementId"], ret = 2 });
                        return "";
                    }
                    Send(args, "action", ShowAdvertEvent, new { placementId = info["placementId"], ret = 1 });
                    Send(args, "action", ShowAdvertEvent, new { placementId = info["placementId"], ret = 3 }, JavaSide.videoFrames);
                    return "";
            }
            Debug.Log("java action " + id + " " + str);
            return "";
        }

        /// <summary>The guest account of this device, made at its first sign-in and kept.</summary>
        static int GuestId()
        {
            var file = Path.Combine(Application.persistentDataPath, "java_guest_id");
            if (File.Exists(file)) return int.Parse(File.ReadAllText(file));
            Directory.CreateDirectory(Application.persistentDataPath);
            int id = new System.Random().Next(100000, 1000000);
            File.WriteAllText(file, id.ToString());
            return id;
        }
    }
}
