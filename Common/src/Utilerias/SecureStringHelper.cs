using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Common.src.Utilerias
{


    /// <summary>
    /// Holds one SecureString and exposes it as plain text or as a hash. Both readers need
    /// LoadSensitiveData or the setter first: a null SecureString makes the Marshal calls throw.
    /// </summary>
    public class SecureStringHelper
    {
        private SecureString sensitiveData;

        // The sensitive information.
        public SecureString SensitiveData
        {
            get { return this.sensitiveData; }
            set { sensitiveData = value; }
        }

        // Expose the sensitive information using the Read-only property.  This will expose the data in open, clear text format.
        public String SensitiveDataToString()
        {
            // The unmanaged Unicode copy is zeroed and freed in the finally. The returned String
            // is an ordinary managed string and stays in memory until collected.
            IntPtr stringPointer = Marshal.SecureStringToGlobalAllocUnicode(sensitiveData);
            try
            {
                return Marshal.PtrToStringUni(stringPointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(stringPointer);
            }
        }

        // Expose the sensitive information using the Read-only property.  This expose the hash of the data.
        public String Base64SensitiveDataHash()
        {
            // The result is the Base64 form of a SHA-512 digest of the UTF-8 text. A 64-byte
            // digest always gives an 88-character string.
            IntPtr stringPointer = Marshal.SecureStringToBSTR(sensitiveData);
            try
            {
                // Get the user-supplied string.
                String sensitiveData = Marshal.PtrToStringBSTR(stringPointer);

                // Since you're done using the BSTR, it's recommended that you free it right away and set the pointer to null.  This will limit 
                // the lifetime of the BSTR in memory.
                Marshal.ZeroFreeBSTR(stringPointer);
                // Clearing the pointer tells the finally block the BSTR is already freed, so it is
                // not freed twice.
                stringPointer = IntPtr.Zero;

                // Initialize a SHA512 hash object.
                SHA512 hash = new SHA512Managed();

                // Compute the hash of the string and convert it into Base64 format.
                byte[] sensitiveDataHash = hash.ComputeHash(Encoding.UTF8.GetBytes(sensitiveData));
                return Convert.ToBase64String(sensitiveDataHash);
            }
            finally
            {
                // This is reached with a live pointer only when PtrToStringBSTR throws before the
                // early free.
                if (stringPointer != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(stringPointer);
                }
            }
        }

        /// <summary>
        /// The caller's array is always cleared, even on failure, so its contents can't be read
        /// after this call.
        /// </summary>
        public void LoadSensitiveData(char[] sensitiveInformation)
        {
            try
            {
                // By now, the user's sensitive information should be contained in the character array.

                // Wrap everything in a SecureString.  SecureString will encrypt the sensitive data.
                // The using clause will make sure that memory is zero'd properly and quickly.
                using (SecureString secInfo = new SecureString())
                {
                    // Add each character into the SecureString.  The '.AppendChar' method will also encrypt the data.
                    foreach (char c in sensitiveInformation)
                    {
                        // secInfo is still writable here. MakeReadOnly must stay after the loop,
                        // because AppendChar throws on a read-only SecureString.
                        secInfo.AppendChar(c);
                    }

                    // Freeze the SecureString to avoid any future modifications.
                    secInfo.MakeReadOnly();

                    // Copy the contents of the SecureString into the member for future use.
                    sensitiveData = secInfo.Copy();
                }
            }
            finally
            {
                // No matter what happens, the sensitive data should be cleared.
                Array.Clear(sensitiveInformation, 0, sensitiveInformation.Length);
            }
        }

        /// <summary>
        /// Only the temporary char copy gets cleared. The String passed in is immutable and keeps
        /// its text.
        /// </summary>
        public void LoadSensitiveData(String sensitiveInformation)
        {
            // The member 'sensitiveData' is of type 'SecureString'.  However, 'SecureString' doesn't have an 'AppendString' method for example.  In order
            // to populate 'sensitiveData' with a 'String', the 'String' needs to be pushed into the SecureString character by character.  However, Strings in
            // .NET don't provide easy character access (they'll give you a String instead of a character).
            // 
            // In this case, the contents of the String need to be converted into an array of characters.
            char[] sensitiveData = new char[sensitiveInformation.Length];
            sensitiveInformation.CopyTo(0, sensitiveData, 0, sensitiveData.Length);

            // Once this method returns, the LoadSensitiveData(char[]) overload will clear the contents of sensitiveData.
            LoadSensitiveData(sensitiveData);
        }

        /// <summary>
        /// Only the temporary char copy is cleared. The StringBuilder passed in keeps its contents.
        /// </summary>
        public void LoadSensitiveData(StringBuilder sensitiveInformation)
        {
            // The member 'sensitiveData' is of type 'SecureString'.  However, 'SecureString' doesn't have an 'AppendString' method for example.  In order
            // to populate 'sensitiveData' with a 'String', the 'String' needs to be pushed into the SecureString character by character.  However, Strings in
            // .NET don't provide easy character access (they'll give you a String instead of a character).
            // 
            // In this case, the contents of the String need to be converted into an array of characters.
            char[] sensitiveData = new char[sensitiveInformation.Length];
            sensitiveInformation.CopyTo(0, sensitiveData, 0, sensitiveData.Length);

            // Once this method returns, the LoadSensitiveData(char[]) overload will clear the contents of sensitiveData.
            LoadSensitiveData(sensitiveData);
        }

        /// <summary>
        /// The returned SecureString is read-only and owned by the caller, who should Dispose it.
        /// </summary>
        public static SecureString CreateSecureStringFromString(String unprotectedSensitiveInformation)
        {
            // The data can be any encoding (UTF8, Unicode, Ansii, etc.).  Since the contents of the String are converted into an array of characters, the encoding can be anything.
            char[] sensitiveData = unprotectedSensitiveInformation.ToCharArray();

            // The SecureString will encrypt the sensitive data using Windows DPAPI.
            SecureString secInfo = new SecureString();

            try
            {
                // Iterate through the data.  Decrypt each character and add it to the SecureString.  The '.AppendChar' method will also encrypt the data.
                foreach (char c in sensitiveData)
                {
                    secInfo.AppendChar(c);
                }

                // Freeze the SecureString to avoid any future modifications.
                secInfo.MakeReadOnly();

                // The return value is fixed before the finally runs, so clearing the temporary
                // array does not affect it.
                return secInfo;
            }
            finally
            {
                // No matter what happens, the sensitive data should be cleared.
                Array.Clear(sensitiveData, 0, sensitiveData.Length);
            }
        }


    }

}
