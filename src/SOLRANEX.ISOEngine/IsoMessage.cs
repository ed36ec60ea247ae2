using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Message.IntegrationMessages;

namespace SOLRANEX.ISOEngine
{
    /// <summary>An ISO 8583 message: type, header and fields, packed and read in the form of its host's dialect.</summary>
    public class IsoMessage : ExternalResponseBase
    {
        private readonly SortedDictionary<int, IsoValue> fields = new SortedDictionary<int, IsoValue>();

        public IsoMessage()
        {
            Dialect = IsoDialect.Ascii;
        }

        internal IsoDialect Dialect { get; set; }

        /// <summary>The message type as the hexadecimal reading of its four digits (0x0200, 0x1804...).</summary>
        public int Type { get; set; }

        /// <summary>The message type's four digits ("0200").</summary>
        public string TypeStr
        {
            get { return Type.ToString("X4"); }
        }

        public Common.Constants.MessageFormat MessageFormat { get; internal set; }

        /// <summary>
        /// The header before the message type: text for the ASCII dialects, hexadecimal (a TPDU such as "6000050000")
        /// for the binary ones. A part before a backslash is hexadecimal whatever the dialect: the length the adapters
        /// put in front ("00A5\").
        /// </summary>
        public string IsoHeader { get; set; }

        /// <summary>The fields present, by number in ascending order.</summary>
        public IDictionary<int, IsoValue> fieldsList
        {
            get { return fields; }
        }

        public IsoValue GetField(int field)
        {
            IsoValue value;
            return fields.TryGetValue(field, out value) ? value : null;
        }

        public object GetObjectValue(int field)
        {
            var value = GetField(field);
            return value == null ? null : value.Value;
        }

        public object GetObjectValue(ISOFields field)
        {
            return GetObjectValue((int)field);
        }

        public object GetObjectValue(Common.Constants.ISOFields field)
        {
            return GetObjectValue((int)field);
        }

        internal void SetField(int field, IsoValue value)
        {
            fields[field] = value;
        }

        /// <summary>Drops the fields that were set without a value.</summary>
        public void CleanUpFields()
        {
            foreach (var field in fields.Where(f => f.Value.Value == null || (f.Value.Value as string) == string.Empty || (f.Value.Value is byte[] && ((byte[])f.Value.Value).Length == 0)).Select(f => f.Key).ToList())
            {
                fields.Remove(field);
            }
        }

        /// <summary>The message as it goes on the wire, with the length the header holds before a backslash.</summary>
        public byte[] GetBytes()
        {
            return Dialect.Write(this, true);
        }

        /// <summary>
        /// The message for the log: its text for the ASCII dialects, else HEX and its bytes in hexadecimal; without
        /// the length in front, so that its length is that of the message.
        /// </summary>
        public override string ToString()
        {
            var bytes = Dialect.Write(this, false);
            return Dialect.Form == IsoForm.Ascii ? Encoding.GetEncoding(28591).GetString(bytes) : "HEX" + IsoDialect.ToHex(bytes);
        }
    }
}
