/*
 * Static copies of Misc's two conversions, so callers need no instance. A char array becomes a
 * read-only SecureString; an empty array gives an empty one, and a null array throws at Length. A
 * SecureString is read back to a string through an unmanaged Unicode buffer that is zeroed and
 * freed in finally.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace GarvoTra
{
    public class SecureStringHelper2
    {
        public static SecureString convertToSecureString(char[] strPassword)
        {
            SecureString secureStr = new SecureString();
            if (strPassword.Length > 0)
            {
                foreach (var c in strPassword)
                    secureStr.AppendChar(c);
            }
            secureStr.MakeReadOnly();  
            return secureStr;
        }

        public static string convertToUNSecureString(SecureString secstrPassword)
        {
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secstrPassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }


}
