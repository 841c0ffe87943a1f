/*
 * Percent-encodes ampersands in an RFC, so A&B becomes A%26B.
 */
using System;

namespace Common.src.Utilerias
{
    public class RFCUtils
    {
        public static string sanitize(string rfc)
        {
            return rfc.Replace("&", "%26");
        }
    }
}
