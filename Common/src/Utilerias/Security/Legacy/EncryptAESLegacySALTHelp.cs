using System.Text;

namespace Common.src.Utilerias.Security.Legacy
{
    /// <summary>
    /// The earlier salted scheme for stored secrets (key derived with PBKDF2), kept to read values
    /// written before EncryptAESHelp. Text it cannot decrypt gives "".
    /// </summary>
    public class EncryptAESLegacySALTHelp
    {
        private static readonly AESCipher cipher = new AESCipher("Common.src.Utilerias.Security.Legacy.EncryptAESLegacySALTHelp", Encoding.UTF8.GetBytes("EncryptAESLegacySALT"));

        public static string DecryptKey(string text)
        {
            return cipher.Decrypt(text);
        }
    }
}
