namespace Common.src.Utilerias.Security
{
    /// <summary>
    /// Encrypts and decrypts the passwords and tokens kept in the database and in the settings
    /// file. Null or empty text gives "", and so does text that does not decrypt.
    /// </summary>
    public class EncryptAESHelp
    {
        private static readonly AESCipher cipher = new AESCipher("Common.src.Utilerias.Security.EncryptAESHelp");

        public static string EncryptKey(string text)
        {
            return cipher.Encrypt(text);
        }

        public static string DecryptKey(string text)
        {
            return cipher.Decrypt(text);
        }
    }
}
