// Stands in for the mVisa switch: reads and writes its ISO 8583 messages, in text throughout: the type in four digits,
// the bitmap in hexadecimal, then the fields of the 1987 table that P2M and network management messages carry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Stubs.Mvisa
{
    public static class IsoText
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        // field: fixed length (digits padded with 0 in front, text with spaces behind), or -2/-3 for a length of two or
        // three digits in front of the value
        private static readonly Dictionary<int, int> Fields = new Dictionary<int, int>
        {
            { 2, -2 }, { 3, 6 }, { 4, 12 }, { 7, 10 }, { 11, 6 }, { 12, 6 }, { 13, 4 }, { 15, 4 }, { 17, 4 }, { 18, 4 },
            { 22, 3 }, { 25, 2 }, { 32, -2 }, { 37, 12 }, { 38, 6 }, { 39, 2 }, { 41, 8 }, { 42, 15 }, { 43, 40 },
            { 48, -3 }, { 49, 3 }, { 60, -3 }, { 61, -3 }, { 63, -3 }, { 70, 3 }, { 102, -2 }
        };

        private static readonly HashSet<int> Digits = new HashSet<int> { 3, 4, 7, 11, 12, 13, 15, 17, 18, 22, 25, 70 };

        /// <summary>The message's type and fields (field number to text).</summary>
        public static (string Type, SortedDictionary<int, string> Fields) Read(byte[] data)
        {
            string text = Latin1.GetString(data);
            string type = text.Substring(0, 4);
            int pos = 4;
            var present = new List<int>();
            for (int block = 0; ; block++)
            {
                ulong bitmap = Convert.ToUInt64(text.Substring(pos, 16), 16);
                pos += 16;
                for (int bit = 0; bit < 64; bit++)
                    if ((bitmap & (1UL << (63 - bit))) != 0 && (bit > 0 || block > 0))
                        present.Add(block * 64 + bit + 1);
                if ((bitmap & (1UL << 63)) == 0 || block == 1)
                    break;
            }

            var fields = new SortedDictionary<int, string>();
            foreach (int field in present)
            {
                if (!Fields.TryGetValue(field, out int length))
                    throw new FormatException("Field " + field + " is not one of the mVisa fields.");
                if (length < 0)
                {
                    int digits = -length;
                    length = int.Parse(text.Substring(pos, digits));
                    pos += digits;
                }
                fields[field] = text.Substring(pos, length);
                pos += length;
            }
            return (type, fields);
        }

        /// <summary>The message with its length in two bytes in front.</summary>
        public static byte[] Write(string type, SortedDictionary<int, string> fields)
        {
            var text = new StringBuilder(type);
            bool secondary = fields.Keys.Any(f => f > 64);
            ulong primary = secondary ? 1UL << 63 : 0, second = 0;
            foreach (int field in fields.Keys)
            {
                if (field <= 64)
                    primary |= 1UL << (64 - field);
                else
                    second |= 1UL << (128 - field);
            }
            text.Append(primary.ToString("X16"));
            if (secondary)
                text.Append(second.ToString("X16"));
            foreach (var field in fields)
            {
                int length = Fields[field.Key];
                string value = field.Value ?? string.Empty;
                if (length < 0)
                    text.Append(value.Length.ToString("D" + -length)).Append(value);
                else if (Digits.Contains(field.Key))
                    text.Append(value.PadLeft(length, '0').Substring(0, length));
                else
                    text.Append(value.PadRight(length).Substring(0, length));
            }
            var body = Latin1.GetBytes(text.ToString());
            return new[] { (byte)(body.Length >> 8), (byte)body.Length }.Concat(body).ToArray();
        }
    }
}
