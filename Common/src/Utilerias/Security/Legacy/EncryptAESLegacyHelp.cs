namespace Common.src.Utilerias.Security.Legacy
{
    /// <summary>
    /// The earlier scheme for stored secrets, kept to read values written before EncryptAESHelp
    /// (see AutoCambiarEncritamiento). Text it cannot decrypt gives "".
    /// </summary>
    public class EncryptAESLegacyHelp
    {
        private static readonly AESCipher cipher = new AESCipher("Common.src.Utilerias.Security.Legacy.EncryptAESLegacyHelp");

        public static string DecryptKey(string text)
        {
            return cipher.Decrypt(text);
        }
    }
}
