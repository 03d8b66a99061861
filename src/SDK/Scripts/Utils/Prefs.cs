namespace SDK.Scripts.Utils
{
    /// <summary>
    /// Kit preferences: SetItem and GetItem are handed to PrefsEvent as "SET" and "GET"; App keeps
    /// them in PlayerPrefs. With no handler, GetItem gives the default.
    /// </summary>
    public static class Prefs
    {
        public delegate string PrefsDelegate(string type, string key, string value);
        public static event PrefsDelegate PrefsEvent;

        public static void SetItem(string key, string value)
        {
            if (PrefsEvent != null)
            {
                PrefsEvent("SET", key, value);
            }
        }

        public static string GetItem(string key, string defaultValue = "")
        {
            if (PrefsEvent != null)
            {
                return PrefsEvent("GET", key, defaultValue);
            }
            return defaultValue;
        }
    }
}
