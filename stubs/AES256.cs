/*
 * Stand-in for Microsoft.Web.Services3.Security.Cryptography.AES256 (WSE 3.0), which no package
 * registry serves. Only the members HotFixCommon calls: KeyBytes and EncryptionFormatter with
 * Encrypt/Decrypt. The work is handed on to System.Security.Cryptography's AES in CBC mode with a
 * 256-bit key taken as the SHA-256 of KeyBytes; Encrypt puts a random IV before the cipher text,
 * and Decrypt takes it from there.
 */
using System;
using System.Security.Cryptography;

namespace Microsoft.Web.Services3.Security.Cryptography
{
    public class AES256
    {
        public byte[] KeyBytes { get; set; }

        public AES256Formatter EncryptionFormatter { get { return new AES256Formatter(this); } }
    }

    public class AES256Formatter
    {
        private readonly AES256 owner;

        internal AES256Formatter(AES256 owner)
        {
            this.owner = owner;
        }

        public byte[] Encrypt(byte[] data)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (ICryptoTransform transform = aes.CreateEncryptor())
                {
                    byte[] cipher = transform.TransformFinalBlock(data, 0, data.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return result;
                }
            }
        }

        public byte[] Decrypt(byte[] data)
        {
            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                if (data.Length < iv.Length)
                    throw new CryptographicException("Cipher text is shorter than the IV.");
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform transform = aes.CreateDecryptor())
                    return transform.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
            }
        }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
                aes.Key = sha.ComputeHash(owner.KeyBytes ?? new byte[0]);
            return aes;
        }
    }
}
