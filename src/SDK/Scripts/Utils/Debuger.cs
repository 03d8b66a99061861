namespace SDK.Scripts.Utils
{
    /// <summary>
    /// Kit logging: each call is handed to debugerEvent with its method name ("log", "logDebug",
    /// "logWarning", "LogError"); App routes them to Unity's console. Calls below the set level are
    /// dropped.
    /// </summary>
    public static class Debuger
    {
        public enum LogType
        {
            debug = 0,
            warning = 1,
            error = 2,
        }

        public delegate void DebugerDelegate(string methonName, object msg);
        public static event DebugerDelegate debugerEvent;

        private static LogType _logType = LogType.debug;

        public static void SetLogType(LogType type)
        {
            _logType = type;
        }

        public static void Log(object msg)
        {
            Send(LogType.debug, "log", msg);
        }

        public static void LogDebug(object msg)
        {
            Send(LogType.debug, "logDebug", msg);
        }

        public static void LogWarning(object msg)
        {
            Send(LogType.warning, "logWarning", msg);
        }

        public static void LogError(object msg)
        {
            Send(LogType.error, "LogError", msg);
        }

        private static void Send(LogType type, string methonName, object msg)
        {
            if (type >= _logType && debugerEvent != null)
            {
                debugerEvent(methonName, msg);
            }
        }
    }
}
