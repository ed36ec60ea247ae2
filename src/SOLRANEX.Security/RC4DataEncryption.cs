using System;
using System.Configuration;
using System.Text;

namespace SOLRANEX.Security
{
    /// <summary>
    /// RC4 encryption of stored secrets (account passwords, secure keys). The key is the appSetting "RC4Key".
    /// The same text always gives the same cipher text, so an encrypted value can be looked up.
    /// </summary>
    public static class RC4DataEncryption
    {
        public static string EncryptData(string data)
        {
            if (data == null)
                return null;
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(data)));
        }

        public static string DecryptData(string data)
        {
            if (string.IsNullOrEmpty(data))
                return data;
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(data)));
        }

        private static byte[] Transform(byte[] input)
        {
            byte[] key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["RC4Key"]);
            var s = new byte[256];
            for (int i = 0; i < 256; i++)
                s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                Swap(s, i, j);
            }

            var output = new byte[input.Length];
            for (int n = 0, i = 0, j = 0; n < input.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                Swap(s, i, j);
                output[n] = (byte)(input[n] ^ s[(s[i] + s[j]) & 0xFF]);
            }
            return output;
        }

        private static void Swap(byte[] s, int i, int j)
        {
            byte t = s[i];
            s[i] = s[j];
            s[j] = t;
        }
    }
}
