/*
 * Turns ISO 8583 messages into bytes and back for one family of dialects. A field's definition
 * comes from the dialect's own overrides, else from the 1987 or 1993 table chosen by the first
 * digit of the message type, else an LLLVAR text of up to 999; all three tables are parsed once
 * from compact text specs. Write lays out the header, type, bitmap and present fields, and Read
 * walks the same layout back, taking the header's size from the dialect and each field's size from
 * its definition. The form sets the encoding: Ascii as Latin-1 text with a hexadecimal bitmap, Bcd
 * with digits packed two to a byte, Hex with everything as packed hex digits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SOLRANEX.ISOEngine
{
    /// <summary>
    /// A family of dialects: its form, its default header, and its field table: the ISO 8583 table of the message's
    /// version (first digit of the type: 0 for 1987, else 1993) with the family's own fields over it.
    /// </summary>
    internal class IsoDialect
    {
        // n: digits, a: text, b: bytes; LL and LLL: variable, with a length of two or three digits before the value.
        private const string Iso1987 =
            "2:LLn19 3:n6 4-6:n12 7:n10 8-10:n8 11:n6 12:n6 13-18:n4 19-24:n3 25-26:n2 27:n1 28-31:a9 32-33:LLn11 " +
            "34:LL28 35:LLn37 36:LLL104 37:a12 38:a6 39:a2 40:a3 41:a8 42:a15 43:a40 44:LL25 45:LL76 46-48:LLL999 " +
            "49-51:a3 52:b8 53:n16 54:LLL120 55:LLLb999 56-63:LLL999 64:b8 65:b1 66:n1 67:n2 68-70:n3 71-72:n4 73:n6 " +
            "74-81:n10 82-85:n12 86-89:n16 90:n42 91:a1 92:a2 93:a5 94:a7 95:a42 96:b8 97:a17 98:a25 99-100:LLn11 " +
            "101:LL17 102-103:LL28 104-127:LLL999 128:b8";

        /// <summary>
        /// Same spec syntax as the 1987 table; a field in both takes the definition of the
        /// message's version, so field 39 is a2 under 1987 and n3 under 1993.
        /// </summary>
        private const string Iso1993 =
            "2:LLn19 3:n6 4-6:n12 7:n10 8-10:n8 11:n6 12:n12 13-14:n4 15:n6 16-18:n4 19-21:n3 22:a12 23-24:n3 " +
            "25-26:n4 27:n1 28:n6 29:n3 30:n24 31:LL99 32-33:LLn11 34:LL28 35:LLn37 36:LLL104 37:a12 38:a6 39-40:n3 " +
            "41:a8 42:a15 43-44:LL99 45:LL76 46:LLL204 47-48:LLL999 49-51:a3 52:b8 53:LLb48 54:LLL120 55:LLb255 " +
            "56:LLn35 57:n3 58:LLn11 59-63:LLL999 64-65:b8 66:LLL204 67:n2 68-70:n3 71:n8 72:LLL999 73:n6 74-85:n10 " +
            "86-89:n16 90:n10 91-92:n3 93-94:LLn11 95:LL99 96:LLLb999 97:a17 98:a25 99:LL11 100:LLn11 101:LL17 " +
            "102-103:LL28 104:LLL100 105-106:n16 107-108:n10 109-110:LLn84 111-127:LLL999 128:b8";

        /// <summary>
        /// Both tables are parsed once, when the class is first used, and shared by every dialect.
        /// </summary>
        private static readonly Dictionary<int, IsoFieldDefinition> Table1987 = ParseTable(Iso1987);
        private static readonly Dictionary<int, IsoFieldDefinition> Table1993 = ParseTable(Iso1993);
        /// <summary>
        /// Code page 28591 maps each byte to one character and back, so a text field's character
        /// count equals its byte count.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        /// <summary>Text throughout, no header of its own (Selrelia, Best Money, mVisa, NPS, Mada, NPG).</summary>
        public static readonly IsoDialect Ascii = new IsoDialect(IsoForm.Ascii, null, "");

        /// <summary>FD: text, header POSV10, the PIN block as hexadecimal text.</summary>
        public static readonly IsoDialect Fd = new IsoDialect(IsoForm.Ascii, "POSV10", "52:a16");

        /// <summary>AFS: text; POS data (22) of variable length.</summary>
        public static readonly IsoDialect Afs = new IsoDialect(IsoForm.Ascii, null, "22:LL99");

        /// <summary>POS terminal hosts (ZALSAVIK, ZENLADEX, eFinance): BCD, TPDU header, private fields as bytes.</summary>
        public static readonly IsoDialect PosBcd = new IsoDialect(IsoForm.Bcd, "6000050000", "48:LLLb999 54:LLLb999 55:LLLb999 62:LLLb999 63:LLLb999");

        /// <summary>EBS: hexadecimal digits throughout, TPDU header; text fields given as the hexadecimal of their characters.</summary>
        public static readonly IsoDialect Ebs = new IsoDialect(IsoForm.Hex, "6000050000", "22:n4 37:n24 38:n12 39:n4 41:n16 42:n30 49:n6 52:n16 64:n16");

        /// <summary>
        /// This dialect's overrides, keyed by field number; they are checked before either standard
        /// table.
        /// </summary>
        private readonly Dictionary<int, IsoFieldDefinition> fields;

        /// <summary>
        /// An empty spec, as Ascii has, gives no overrides, so every field follows the standard
        /// table of its message's version.
        /// </summary>
        private IsoDialect(IsoForm form, string header, string fields)
        {
            Form = form;
            Header = header;
            this.fields = ParseTable(fields);
        }

        public IsoForm Form { get; private set; }

        public string Header { get; private set; }

        public IsoFieldDefinition Field(int number, int messageType)
        {
            IsoFieldDefinition definition;
            if (fields.TryGetValue(number, out definition))
                return definition;
            // The type holds the number its digits spell in hexadecimal, so shifting by 12 leaves
            // the first digit: 0x1804 gives 1 (1993), 0x0200 gives 0 (1987).
            var table = (messageType >> 12) == 0 ? Table1987 : Table1993;
            return table.TryGetValue(number, out definition) ? definition : new IsoFieldDefinition(IsoType.LLLVAR, 999, false);
        }

        public byte[] Write(IsoMessage message, bool withLength)
        {
            var output = new MemoryStream();
            string header = message.IsoHeader ?? string.Empty;
            // The part of IsoHeader before a backslash is hexadecimal, turned into bytes and
            // written only with withLength; the part after it is the header proper.
            int slash = header.IndexOf('\\');
            if (slash >= 0)
            {
                if (withLength)
                    Put(output, FromHex(header.Substring(0, slash)));
                header = header.Substring(slash + 1);
            }
            // In Ascii form the header and type go out as text; in the other forms their text is
            // hexadecimal packed into bytes, so a type "0200" takes two bytes.
            Put(output, Form == IsoForm.Ascii ? Latin1.GetBytes(header) : FromHex(header));
            Put(output, Form == IsoForm.Ascii ? Latin1.GetBytes(message.TypeStr) : FromHex(message.TypeStr));

            // Field 1 is the secondary bitmap itself, so only fields 2 to 128 that hold a value
            // are written.
            var present = message.fieldsList.Where(f => f.Key > 1 && f.Key <= 128 && f.Value.Value != null).ToList();
            // A secondary bitmap is needed only when some field above 64 is present, and the first
            // bit of the first byte announces it.
            var bitmap = new byte[present.Any(f => f.Key > 64) ? 16 : 8];
            if (bitmap.Length == 16)
                bitmap[0] |= 0x80;
            // Field n sets bit (n-1)%8, counted from the top, of byte (n-1)/8: field 11 sets 0x20
            // in byte 1.
            foreach (var field in present)
                bitmap[(field.Key - 1) / 8] |= (byte)(0x80 >> ((field.Key - 1) % 8));
            // Ascii form writes the bitmap as 16 or 32 hexadecimal characters; the others write
            // its 8 or 16 bytes as they are.
            Put(output, Form == IsoForm.Ascii ? Latin1.GetBytes(ToHex(bitmap)) : bitmap);

            foreach (var field in present)
                WriteField(output, Field(field.Key, message.Type), field.Value.Value);
            return output.ToArray();
        }

        public IsoMessage Read(byte[] data, Common.Constants.MessageFormat format)
        {
            var message = new IsoMessage { Dialect = this, MessageFormat = format };
            int pos = 0;
            if (!string.IsNullOrEmpty(Header))
            {
                // The header's size comes from the dialect's Header, not from the data: "POSV10"
                // is six characters in Ascii form, a ten-digit header is five bytes in the packed
                // forms.
                int length = Form == IsoForm.Ascii ? Header.Length : Header.Length / 2;
                message.IsoHeader = Form == IsoForm.Ascii ? Latin1.GetString(data, 0, length) : ToHex(Take(data, ref pos, length));
                // In Ascii form the header is read without Take, so pos is set here to move past
                // it.
                pos = length;
            }
            string type = Form == IsoForm.Ascii ? Latin1.GetString(Take(data, ref pos, 4)) : ToHex(Take(data, ref pos, 2));
            // Parsed as hexadecimal so the digits keep their places: "0200" becomes 0x200, and
            // Field's shift finds the version digit.
            message.Type = Convert.ToInt32(type, 16);

            byte[] bitmap = ReadBitmap(data, ref pos);
            // The first bit of the primary bitmap says a secondary bitmap follows; the loop then
            // runs to field 128 instead of 64.
            if ((bitmap[0] & 0x80) != 0)
                bitmap = bitmap.Concat(ReadBitmap(data, ref pos)).ToArray();
            // Fields are taken in ascending number, each consuming exactly the bytes its
            // definition gives, so one definition that disagrees with the data misaligns every
            // later field.
            for (int field = 2; field <= bitmap.Length * 8; field++)
            {
                if ((bitmap[(field - 1) / 8] & (0x80 >> ((field - 1) % 8))) == 0)
                    continue;
                var definition = Field(field, message.Type);
                int length;
                object value = ReadField(data, ref pos, definition, out length);
                message.SetField(field, new IsoValue(definition.Type, length, value));
            }
            return message;
        }

        private byte[] ReadBitmap(byte[] data, ref int pos)
        {
            // Ascii form holds the 8 bitmap bytes as 16 hexadecimal characters.
            return Form == IsoForm.Ascii ? FromHex(Latin1.GetString(Take(data, ref pos, 16))) : Take(data, ref pos, 8);
        }

        private void WriteField(Stream output, IsoFieldDefinition definition, object value)
        {
            bool variable = IsVariable(definition.Type);
            byte[] bytes = value as byte[];
            string text = bytes == null ? Convert.ToString(value) : null;
            int count;
            byte[] data;

            // Hex form writes everything as packed hex digits: byte values become their hex text,
            // and a fixed field gets zeros in front, so Ebs field 39 (n4) given "00" becomes
            // "0000" and then two bytes.
            if (Form == IsoForm.Hex)
            {
                text = text ?? ToHex(bytes);
                if (!variable)
                    text = text.PadLeft(definition.Length, '0');
                count = text.Length;
                data = Pack(text, !variable);
            }
            else if (bytes != null)
            {
                data = bytes;
                // For a digit field in Bcd form the length prefix counts digits, two per byte;
                // otherwise it counts bytes.
                count = Form == IsoForm.Bcd && definition.Digits ? bytes.Length * 2 : bytes.Length;
            }
            else if (definition.Type == IsoType.NUMERIC)
            {
                text = text.PadLeft(definition.Length, '0');
                data = Form == IsoForm.Bcd ? Pack(text, true) : Latin1.GetBytes(text);
                count = text.Length;
            }
            else if (definition.Type == IsoType.ALPHA)
            {
                data = Latin1.GetBytes(text.PadRight(definition.Length, ' '));
                count = data.Length;
            }
            else if (definition.Type == IsoType.BINARY && text.Length == definition.Length * 2 && Regex.IsMatch(text, "^[0-9A-Fa-f]*$"))
            {
                data = FromHex(text);
                count = data.Length;
            }
            else if (Form == IsoForm.Bcd && definition.Digits)
            {
                // Variable digit fields such as field 35 get an F behind an odd count, and Pack
                // turns each = into D.
                data = Pack(text, false);
                count = text.Length;
            }
            else
            {
                data = Latin1.GetBytes(text);
                count = data.Length;
            }

            if (!variable)
            {
                // Fixed size in bytes: the full length in Ascii form and for text and binary
                // fields, otherwise half the digits rounded up, so n3 packs into 2 bytes; Hex form
                // packs every non-binary field that way.
                int size = Form == IsoForm.Ascii || definition.Type == IsoType.ALPHA || definition.Type == IsoType.BINARY ? definition.Length : (definition.Length + 1) / 2;
                if (Form == IsoForm.Hex && definition.Type != IsoType.BINARY)
                    size = (definition.Length + 1) / 2;
                // Array.Resize cuts a longer value off at its end or fills a shorter one with zero
                // bytes behind, so a fixed field never shifts the fields after it.
                if (data.Length != size)
                    Array.Resize(ref data, size);
            }
            else
            {
                // Two prefix digits for LL types, three for LLL; the packed forms write "35" as
                // one byte and "104" as "0104" in two bytes.
                int digits = definition.Type == IsoType.LLVAR || definition.Type == IsoType.LLBIN ? 2 : 3;
                string prefix = count.ToString().PadLeft(digits, '0');
                Put(output, Form == IsoForm.Ascii ? Latin1.GetBytes(prefix) : Pack(prefix, true));
            }
            Put(output, data);
        }

        private object ReadField(byte[] data, ref int pos, IsoFieldDefinition definition, out int length)
        {
            bool variable = IsVariable(definition.Type);
            // The length returned is the one the data gave (or the definition's for fixed fields),
            // kept beside the value in IsoValue.
            length = definition.Length;
            if (variable)
            {
                int digits = definition.Type == IsoType.LLVAR || definition.Type == IsoType.LLBIN ? 2 : 3;
                string prefix = Form == IsoForm.Ascii ? Latin1.GetString(Take(data, ref pos, digits)) : ToHex(Take(data, ref pos, (digits + 1) / 2));
                length = int.Parse(prefix);
            }

            bool binary = definition.Type == IsoType.BINARY || definition.Type == IsoType.LLBIN || definition.Type == IsoType.LLLBIN;
            // Hex form holds a binary field as hex digits, two per byte, so a b8 field is 16
            // digits to read.
            if (Form == IsoForm.Hex && definition.Type == IsoType.BINARY)
                length *= 2;
            // Hex form and packed digit fields are read as hex digits from half the length rounded
            // up: a variable field keeps the first digits, dropping an F behind, a fixed one the
            // last, dropping a 0 in front; n3 from 0x01 0x23 gives "123".
            if (Form == IsoForm.Hex || (Form == IsoForm.Bcd && (definition.Type == IsoType.NUMERIC || (variable && definition.Digits))))
            {
                string digits = ToHex(Take(data, ref pos, (length + 1) / 2));
                return variable ? digits.Substring(0, length) : digits.Substring(digits.Length - length);
            }
            if (binary)
                return Take(data, ref pos, length);
            return Latin1.GetString(Take(data, ref pos, length));
        }

        private static bool IsVariable(IsoType type)
        {
            return type == IsoType.LLVAR || type == IsoType.LLLVAR || type == IsoType.LLBIN || type == IsoType.LLLBIN;
        }

        /// <summary>Packs digits two to a byte; an odd count gets a 0 in front (numbers) or an F behind (card data).</summary>
        private static byte[] Pack(string digits, bool padFront)
        {
            if (digits.Length % 2 != 0)
                digits = padFront ? "0" + digits : digits + "F";
            return FromHex(digits.Replace('=', 'D'));
        }

        private static byte[] Take(byte[] data, ref int pos, int count)
        {
            // Every read of the message goes through here, so data shorter than its fields claim
            // ends in a FormatException instead of reading past the array.
            if (pos + count > data.Length)
                throw new FormatException("ISO 8583 message ends before its fields do");
            var part = new byte[count];
            Array.Copy(data, pos, part, 0, count);
            pos += count;
            return part;
        }

        private static void Put(Stream output, byte[] data)
        {
            output.Write(data, 0, data.Length);
        }

        public static string ToHex(byte[] data)
        {
            // Upper-case hex digits with no separators.
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }

        public static byte[] FromHex(string hex)
        {
            // Two characters make one byte; an odd last character is ignored, and a character that
            // is not hexadecimal makes Convert.ToByte throw.
            var data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return data;
        }

        private static Dictionary<int, IsoFieldDefinition> ParseTable(string table)
        {
            var result = new Dictionary<int, IsoFieldDefinition>();
            // Each entry is first[-last]:[LL|LLL][n|a|b]length; with no letter the kind is a, so
            // "34:LL28" is an LLVAR text field of up to 28.
            foreach (Match entry in Regex.Matches(table, @"(\d+)(?:-(\d+))?:(LLL|LL)?([nab])?(\d+)"))
            {
                string prefix = entry.Groups[3].Value, kind = entry.Groups[4].Success ? entry.Groups[4].Value : "a";
                IsoType type = prefix == string.Empty
                    ? (kind == "n" ? IsoType.NUMERIC : kind == "b" ? IsoType.BINARY : IsoType.ALPHA)
                    : kind == "b" ? (prefix == "LL" ? IsoType.LLBIN : IsoType.LLLBIN) : (prefix == "LL" ? IsoType.LLVAR : IsoType.LLLVAR);
                int first = int.Parse(entry.Groups[1].Value);
                int last = entry.Groups[2].Success ? int.Parse(entry.Groups[2].Value) : first;
                // A range gives each of its fields the same definition, so "4-6:n12" makes fields
                // 4, 5 and 6 numeric of 12 digits; Digits marks only n fields, which the packed
                // forms store two per byte.
                for (int number = first; number <= last; number++)
                    result[number] = new IsoFieldDefinition(type, int.Parse(entry.Groups[5].Value), kind == "n");
            }
            return result;
        }
    }
}
