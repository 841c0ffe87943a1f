/*
 * Encrypts text with AES under a 32-byte key taken from a passphrase, and seals the result with an
 * HMAC-SHA256 tag. Encrypt writes the random IV, then the cipher text, then a 32-byte tag over
 * both, all as one Base64 string. Decrypt checks the layout and the tag before it runs AES. Both
 * directions map null or empty input to "".
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common.src.Utilerias.Security
{
    /// <summary>
    /// AES-256-CBC over UTF-8 text, Base64 out. The key comes from a passphrase; with a salt it is
    /// derived by PBKDF2, without one by SHA-256. A random IV is written before the cipher text and
    /// an HMAC-SHA256 of both after it, so text made with another key is refused.
    /// </summary>
    internal class AESCipher
    {
        /// <summary>
        /// Always 32 bytes, from either SHA-256 or PBKDF2 GetBytes(32), so Aes runs as AES-256.
        /// </summary>
        private readonly byte[] _key;
        /// <summary>
        /// Derived only from _key, so two instances with the same passphrase and salt produce and
        /// accept the same tags.
        /// </summary>
        private readonly byte[] _macKey;

        public AESCipher(string passphrase, byte[] salt = null)
        {
            if (salt == null)
            {
                using (var sha = SHA256.Create())
                    _key = sha.ComputeHash(Encoding.UTF8.GetBytes(passphrase));
            }
            else
            {
                using (var kdf = new Rfc2898DeriveBytes(passphrase, salt, 10000))
                    _key = kdf.GetBytes(32);
            }
            using (var sha = SHA256.Create())
                _macKey = sha.ComputeHash(Encoding.UTF8.GetBytes("mac:" + Convert.ToBase64String(_key)));
        }

        private byte[] Mac(byte[] data, int count)
        {
            using (var hmac = new HMACSHA256(_macKey))
                return hmac.ComputeHash(data, 0, count);
        }

        public string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                // A fresh IV on every call means the same text encrypts to different output each
                // time.
                aes.GenerateIV();
                using (var enc = aes.CreateEncryptor())
                {
                    var plain = Encoding.UTF8.GetBytes(text);
                    var cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                    // The layout is IV | cipher | tag. With the default CBC and PKCS7 padding, 5
                    // bytes of text pad to 16, giving 16 + 16 + 32 = 64 bytes.
                    var result = new byte[aes.IV.Length + cipher.Length + 32];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    // The tag covers the IV and cipher bytes, which are already in result, and is
                    // written after them.
                    var mac = Mac(result, aes.IV.Length + cipher.Length);
                    Buffer.BlockCopy(mac, 0, result, aes.IV.Length + cipher.Length, 32);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// Empty text, text that is not Base64, or text made with another key give "".
        /// </summary>
        public string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            try
            {
                var data = Convert.FromBase64String(text);
                int length = data.Length - 32;
                // Requires a 16-byte IV plus whole blocks. A 64-byte input gives length 32 and
                // passes, while a 48-byte input gives length 16 and is refused.
                if (length <= 16 || (length - 16) % 16 != 0)
                    return "";
                var mac = Mac(data, length);
                // Every tag byte is compared, with no early exit.
                int diff = 0;
                for (int i = 0; i < 32; i++)
                    diff |= mac[i] ^ data[length + i];
                if (diff != 0)
                    return "";
                using (var aes = Aes.Create())
                {
                    aes.Key = _key;
                    var iv = new byte[16];
                    Buffer.BlockCopy(data, 0, iv, 0, 16);
                    aes.IV = iv;
                    using (var dec = aes.CreateDecryptor())
                    {
                        var plain = dec.TransformFinalBlock(data, 16, length - 16);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                // Bad padding from the decryptor ends here.
                return "";
            }
        }
    }
}
