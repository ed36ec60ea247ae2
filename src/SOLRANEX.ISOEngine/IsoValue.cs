using System;

namespace SOLRANEX.ISOEngine
{
    /// <summary>One field of an ISO 8583 message: its value (a string, or bytes for binary data), layout and length.</summary>
    public class IsoValue
    {
        public IsoValue(IsoType type, int length, object value)
        {
            Type = type;
            Length = length;
            Value = value;
        }

        public object Value { get; set; }

        public IsoType Type { get; set; }

        /// <summary>The fixed length of the field, or the length of its value for a variable field.</summary>
        public int Length { get; set; }

        /// <summary>Packs a string of digits two to a byte, a leading 0 filling an odd length ('=' of track 2 becomes D).</summary>
        public static void ToBcd(string value, byte[] dest)
        {
            Pack(value.Length % 2 == 0 ? value : "0" + value, dest);
        }

        /// <summary>Packs a string of digits two to a byte, a trailing F filling an odd length ('=' of track 2 becomes D).</summary>
        public static void ToBcdCustom(string value, byte[] dest)
        {
            Pack(value.Length % 2 == 0 ? value : value + "F", dest);
        }

        /// <summary>The bytes that a string of hexadecimal digits stands for.</summary>
        public static byte[] HexToBcd(string hex)
        {
            var bytes = new byte[(hex.Length + 1) / 2];
            ToBcdCustom(hex, bytes);
            return bytes;
        }

        private static void Pack(string digits, byte[] dest)
        {
            digits = digits.Replace('=', 'D');
            for (int i = 0; i < dest.Length && 2 * i + 1 < digits.Length; i++)
            {
                dest[i] = (byte)(Convert.ToInt32(digits.Substring(2 * i, 2), 16));
            }
        }
    }
}
