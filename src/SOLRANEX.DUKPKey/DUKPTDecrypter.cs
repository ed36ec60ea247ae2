using System;
using System.Security.Cryptography;

namespace SOLRANEX.DUKPKey
{
    /// <summary>Triple DES (ECB, no padding) over hexadecimal data and keys, for PIN keys and PIN blocks.</summary>
    public static class DUKPTDecrypter
    {
        /// <summary>Decrypts a key (hexadecimal) that the host sent under the key-encrypting key.</summary>
        public static string Dcrypt3DES(string encryptedHex, string keyHex)
        {
            using (var des = Create(keyHex))
                return Transform(des.CreateDecryptor(), encryptedHex);
        }

        /// <summary>Encrypts a PIN block (hexadecimal) under the given key.</summary>
        public static string Encrypt3DES(string dataHex, string keyHex)
        {
            using (var des = Create(keyHex))
                return Transform(des.CreateEncryptor(), dataHex);
        }

        private static TripleDES Create(string keyHex)
        {
            var des = TripleDES.Create();
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.None;
            des.Key = FromHex(keyHex);
            return des;
        }

        private static string Transform(ICryptoTransform transform, string dataHex)
        {
            using (transform)
            {
                var data = FromHex(dataHex);
                return BitConverter.ToString(transform.TransformFinalBlock(data, 0, data.Length)).Replace("-", string.Empty);
            }
        }

        private static byte[] FromHex(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }
    }
}
