/*
 * Extension methods turn text into an int, long or float. TryParse leaves 0 on failure, so bad or
 * null text gives 0 rather than throwing.
 */
namespace SDK.Scripts.Utils
{
    /// <summary>
    /// Text to number; text that is not a number gives 0.
    /// </summary>
    public static class Util
    {
        public static int string2int(this string str)
        {
            int value;
            int.TryParse(str, out value);
            return value;
        }

        public static long string2long(this string str)
        {
            long value;
            long.TryParse(str, out value);
            return value;
        }

        public static float string2float(this string str)
        {
            float value;
            // The invariant culture makes "1.5" read as 1.5 whatever the device locale.
            float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
            return value;
        }
    }
}
