/*
 * Forwards messages to Unity's console only while the static IsDebug flag is true.
 */
using UnityEngine;

public class Logger : SharedInstance<Logger> {
    public static bool IsDebug = true;

    public static void Log(string data)
    {
        if (IsDebug)
        {
            Debug.Log(data);
        }
    }
}
