/*
 * Encrypts and decrypts strings with RC5 on 8-byte blocks, with Base64 text for the ciphertext.
 * Each public call runs ExpandKey, which reads RC5Key and rebuilds the 26-word subkey table, so no
 * key state is kept between calls. EncryptData pads the input, encrypts each block in place
 * through Write and Base64-encodes the result. DecryptData undoes those steps in the reverse
 * order.
 */
using System;
using System.Configuration;
using System.Text;

namespace SOLRANEX.Security
{
    /// <summary>
    /// RC5-32/12/16 encryption (ECB, PKCS7 padding) of configuration values and logged payloads.
    /// The key is the appSetting "RC5Key" (16 bytes of it are used).
    /// </summary>
    public static class RC5DataEncryption
    {
        /// <summary>
        /// Each round uses two subkeys, so the table holds 2 * 12 + 2 = 26 words.
        /// </summary>
        private const int Rounds = 12;
        private const uint P32 = 0xB7E15163;
        private const uint Q32 = 0x9E3779B9;

        public static string EncryptData(string data)
        {
            if (data == null)
                return null;
            byte[] plain = Encoding.UTF8.GetBytes(data);
            // Padding is always added. 13 bytes get pad 3, giving a 16-byte buffer that ends in
            // three 3s. 16 bytes, or an empty string, get a full extra block of 8s.
            int pad = 8 - plain.Length % 8;
            var buffer = new byte[plain.Length + pad];
            Buffer.BlockCopy(plain, 0, buffer, 0, plain.Length);
            for (int i = plain.Length; i < buffer.Length; i++)
                buffer[i] = (byte)pad;

            uint[] s = ExpandKey();
            for (int offset = 0; offset < buffer.Length; offset += 8)
            {
                uint a = BitConverter.ToUInt32(buffer, offset) + s[0];
                uint b = BitConverter.ToUInt32(buffer, offset + 4) + s[1];
                for (int i = 1; i <= Rounds; i++)
                {
                    a = RotateLeft(a ^ b, b) + s[2 * i];
                    b = RotateLeft(b ^ a, a) + s[2 * i + 1];
                }
                Write(buffer, offset, a, b);
            }
            return Convert.ToBase64String(buffer);
        }

        public static string DecryptData(string data)
        {
            // EncryptData never yields empty text, because "" encrypts to one block. Null or empty
            // input here is returned unchanged.
            if (string.IsNullOrEmpty(data))
                return data;
            byte[] buffer = Convert.FromBase64String(data);
            uint[] s = ExpandKey();
            for (int offset = 0; offset < buffer.Length; offset += 8)
            {
                uint a = BitConverter.ToUInt32(buffer, offset);
                uint b = BitConverter.ToUInt32(buffer, offset + 4);
                for (int i = Rounds; i >= 1; i--)
                {
                    b = RotateRight(b - s[2 * i + 1], a) ^ a;
                    a = RotateRight(a - s[2 * i], b) ^ b;
                }
                Write(buffer, offset, a - s[0], b - s[1]);
            }
            // The last byte is the pad count. For a buffer ending in 3, all but the final three
            // bytes are decoded as UTF-8.
            int pad = buffer[buffer.Length - 1];
            return Encoding.UTF8.GetString(buffer, 0, buffer.Length - pad);
        }

        private static uint[] ExpandKey()
        {
            var key = new byte[16];
            // A missing setting makes GetBytes throw. A value shorter than 16 UTF-8 bytes is
            // zero-filled, and a longer one is cut to its first 16 bytes.
            byte[] configured = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["RC5Key"]);
            Buffer.BlockCopy(configured, 0, key, 0, Math.Min(configured.Length, key.Length));

            var l = new uint[key.Length / 4];
            for (int i = 0; i < l.Length; i++)
                l[i] = BitConverter.ToUInt32(key, i * 4);

            var s = new uint[2 * Rounds + 2];
            s[0] = P32;
            for (int i = 1; i < s.Length; i++)
                s[i] = s[i - 1] + Q32;

            uint a = 0, b = 0;
            // Runs 3 * max(26, 4) = 78 mixing steps, which walks the subkey table three times.
            for (int k = 0, i = 0, j = 0; k < 3 * Math.Max(s.Length, l.Length); k++)
            {
                a = s[i] = RotateLeft(s[i] + a + b, 3);
                b = l[j] = RotateLeft(l[j] + a + b, a + b);
                i = (i + 1) % s.Length;
                j = (j + 1) % l.Length;
            }
            return s;
        }

        private static uint RotateLeft(uint value, uint shift)
        {
            // A zero shift stays zero on both sides, so RotateLeft(x, 0) returns x.
            shift &= 31;
            return (value << (int)shift) | (value >> (int)((32 - shift) & 31));
        }

        private static uint RotateRight(uint value, uint shift)
        {
            shift &= 31;
            return (value >> (int)shift) | (value << (int)((32 - shift) & 31));
        }

        private static void Write(byte[] buffer, int offset, uint a, uint b)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(a), 0, buffer, offset, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(b), 0, buffer, offset + 4, 4);
        }
    }
}
