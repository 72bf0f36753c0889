using System;
using System.Text;

namespace swc_utils
{
    public static class ThaiUtil
    {
        /// <summary>
        /// Base64 to UTF-8 text, so Thai survives.
        /// </summary>
        public static String Base64Decode(String base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
