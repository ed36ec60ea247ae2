// Stands in for the card host: reads and writes its ISO 8583 messages in the FD dialect: the header POSV10, the type in
// four digits, the bitmap in hexadecimal, then the fields of the 1987 table in text (binary fields as their bytes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.CardHost
{
    public static class IsoText
    {
        public const string Header = "POSV10";

        // number: fixed length, or LL/LLL for a length of two or three digits in front; n digits, b bytes, else text
        private const string Table =
            "2:LLn19 3:n6 4-6:n12 7:n10 8-10:n8 11:n6 12:n6 13-18:n4 19-24:n3 25-26:n2 27:n1 28-31:a9 32-33:LLn11 " +
            "34:LL28 35:LLn37 36:LLL104 37:a12 38:a6 39:a2 40:a3 41:a8 42:a15 43:a40 44:LL25 45:LL76 46-48:LLL999 " +
            "49-51:a3 52:a16 53:n16 54:LLL120 55:LLLb999 56-63:LLL999 64:b8 65:b1 66:n1 67:n2 68-70:n3 71-72:n4 73:n6 " +
            "74-81:n10 82-85:n12 86-89:n16 90:n42 91:a1 92:a2 93:a5 94:a7 95:a42 96:b8 97:a17 98:a25 99-100:LLn11 " +
            "101:LL17 102-103:LL28 104-127:LLL999 128:b8";

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly Dictionary<int, (int Prefix, int Length, char Kind)> Fields = ParseTable();

        /// <summary>The message's type and its fields (field number to text; binary fields as hexadecimal).</summary>
        public static (string Type, SortedDictionary<int, string> Fields) Read(byte[] data)
        {
            string text = Latin1.GetString(data);
            int pos = text.StartsWith(Header, StringComparison.Ordinal) ? Header.Length : 0;
            string type = text.Substring(pos, 4);
            pos += 4;
            var present = new List<int>();
            for (int block = 0; block < 2; block++)
            {
                ulong bitmap = Convert.ToUInt64(text.Substring(pos, 16), 16);
                pos += 16;
                for (int bit = 1; bit < 64; bit++)
                    if ((bitmap & (1UL << (63 - bit))) != 0)
                        present.Add(block * 64 + bit + 1);
                if ((bitmap & (1UL << 63)) == 0)
                    break;
            }

            var fields = new SortedDictionary<int, string>();
            foreach (int field in present)
            {
                var (prefix, length, kind) = Fields[field];
                if (prefix > 0)
                {
                    length = int.Parse(text.Substring(pos, prefix));
                    pos += prefix;
                }
                string value = text.Substring(pos, length);
                fields[field] = kind == 'b' ? string.Concat(Latin1.GetBytes(value).Select(b => b.ToString("X2"))) : value;
                pos += length;
            }
            return (type, fields);
        }

        public static byte[] Write(string type, SortedDictionary<int, string> fields)
        {
            var text = new StringBuilder(Header).Append(type);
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
                var (prefix, length, kind) = Fields[field.Key];
                if (prefix > 0)
                    text.Append(field.Value.Length.ToString("D" + prefix)).Append(field.Value);
                else
                    text.Append(kind == 'n' ? field.Value.PadLeft(length, '0') : field.Value.PadRight(length).Substring(0, length));
            }
            return Latin1.GetBytes(text.ToString());
        }

        private static Dictionary<int, (int, int, char)> ParseTable()
        {
            var table = new Dictionary<int, (int, int, char)>();
            foreach (Match entry in Regex.Matches(Table, @"(\d+)(?:-(\d+))?:(LLL|LL)?([nab])?(\d+)"))
            {
                int first = int.Parse(entry.Groups[1].Value);
                int last = entry.Groups[2].Success ? int.Parse(entry.Groups[2].Value) : first;
                for (int number = first; number <= last; number++)
                    table[number] = (entry.Groups[3].Value.Length, int.Parse(entry.Groups[5].Value), entry.Groups[4].Success ? entry.Groups[4].Value[0] : 'a');
            }
            return table;
        }
    }
}
