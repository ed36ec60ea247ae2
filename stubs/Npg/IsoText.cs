// Stands in for the NPG switch: reads and writes its ISO 8583 messages, in text throughout: the type in four digits, the
// bitmap in hexadecimal, then the fields of the 1993 table that network management messages carry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Stubs.Npg
{
    public static class IsoText
    {
        // field: (fixed length, or 0 for a length of two digits in front of the value)
        private static readonly Dictionary<int, int> Fields = new Dictionary<int, int>
        {
            { 7, 10 }, { 11, 6 }, { 12, 12 }, { 24, 3 }, { 39, 3 }, { 93, 0 }, { 94, 0 },
        };

        /// <summary>The message's type and fields (field number to text).</summary>
        public static (string Type, SortedDictionary<int, string> Fields) Read(byte[] data)
        {
            string text = Encoding.ASCII.GetString(data);
            string type = text.Substring(0, 4);
            int pos = 4;
            var present = new List<int>();
            // This stub reads at most two bitmaps. ISO 8583 marks a third bitmap with bit 65,
            // which here counts as field 65 and then fails the field lookup below.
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
                    throw new FormatException("Field " + field + " is not one of the network management fields.");
                if (length == 0)
                {
                    length = int.Parse(text.Substring(pos, 2));
                    pos += 2;
                }
                fields[field] = text.Substring(pos, length);
                pos += length;
            }
            return (type, fields);
        }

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
                text.Append(length == 0 ? field.Value.Length.ToString("D2") + field.Value : field.Value.PadLeft(length, '0'));
            }
            return Encoding.ASCII.GetBytes(text.ToString());
        }
    }
}
