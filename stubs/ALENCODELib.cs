/*
 * Stand-in for the ALENCODELib COM component (EncodeClass), which cannot be had here. Only the two
 * members HotFixCommon calls. EncodeString XORs the UTF-8 bytes of the text with the UTF-8 bytes
 * of the key and returns Base64; DecodeString takes that back with the same key.
 */
using System;
using System.Text;

namespace ALENCODELib
{
    public class EncodeClass
    {
        public string EncodeString(string text, string key)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text ?? ""), key));
        }

        public string DecodeString(string text, string key)
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text ?? ""), key));
        }

        private static byte[] Xor(byte[] data, string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? "");
            if (keyBytes.Length > 0)
                for (int i = 0; i < data.Length; i++)
                    data[i] ^= keyBytes[i % keyBytes.Length];
            return data;
        }
    }
}
