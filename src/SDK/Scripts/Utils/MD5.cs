using System.Text;

namespace SDK.Scripts.Utils
{
    public static class MD5
    {
        /// <summary>
        /// The MD5 of the string's UTF-8 bytes, as 32 upper-case hex digits.
        /// </summary>
        public static string GetMD5(string str)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                var sb = new StringBuilder();
                foreach (var b in bytes)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
