using System;
using System.Text;

namespace SOLRANEX.Utilities
{
    public static class HexConverter
    {
        /// <summary>"0A1B" to { 0x0A, 0x1B }.</summary>
        public static byte[] StringToByteArray(this string hex)
        {
            // With an odd length the last digit is dropped. A pair that is not hex throws
            // FormatException.
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>{ 0x0A, 0x1B } to "0A1B".</summary>
        public static string ByteArrayToString(this byte[] bytes)
        {
            var hex = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        /// <summary>"4142" to "AB": each pair of hex digits becomes one character.</summary>
        public static string HexToAsciiString(string hex)
        {
            var text = new StringBuilder(hex.Length / 2);
            foreach (var b in StringToByteArray(hex))
                text.Append((char)b);
            return text.ToString();
        }

        /// <summary>"AB" to "4142".</summary>
        public static string AsciiToHexString(string text)
        {
            var hex = new StringBuilder(text.Length * 2);
            foreach (var c in text)
                hex.Append(((int)c).ToString("X2"));
            return hex.ToString();
        }

        /// <summary>The bytes of a hex string as a string of the same bytes.</summary>
        public static string HexToByteString(string hex)
        {
            return HexToAsciiString(hex);
        }
    }
}
