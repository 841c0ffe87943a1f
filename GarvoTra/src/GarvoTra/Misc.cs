/*
 * Converts passwords between plain text or char arrays and SecureString. Misc copies characters in
 * and makes the result read-only, and reads them back out through an unmanaged buffer that is
 * zeroed afterwards. Misc2 adds a string extension that builds a SecureString that is not made
 * read-only.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace GarvoTra
{
        public class Misc
        {
            
            private SecureString securePwd = new SecureString();

            /// <summary>
            /// An empty array gives an empty read-only SecureString, and a null array throws at
            /// Length; after MakeReadOnly, any AppendChar throws InvalidOperationException.
            /// </summary>
            public SecureString convertToSecureString(char[] strPassword)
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

            public string convertToUNSecureString(SecureString secstrPassword)
            {
                IntPtr unmanagedString = IntPtr.Zero;
                try
                {
                    unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secstrPassword);
                    return Marshal.PtrToStringUni(unmanagedString);
                }
                finally
                {
                    // Zeroes the unmanaged copy before freeing it, on success or failure; the
                    // managed string that is returned is not cleared.
                    Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
                }
            }
        }

        public static class Misc2
        {
            public static SecureString ToSecureString(this string plainString)
            {
                // Null maps to null instead of throwing; unlike convertToSecureString, the result
                // is not made read-only.
                if (plainString == null)
                    return null;

                SecureString secureString = new SecureString();
                var charArray = plainString.ToCharArray();
                foreach (char c in charArray)
                {
                    secureString.AppendChar(c);
                }
                return secureString;
            }
        }
}
