/*
 * Maps each message format to a wire dialect and makes, fills and reads IsoMessage objects in it.
 * NewMessage stamps a message with its format's dialect and that dialect's default header.
 * SetMessageFieldValue then looks up each field's layout in the message's own dialect, by field
 * number and message type, so the message's Type should be set before its fields. ParseMessage
 * hands the raw bytes to the format's dialect. A format missing from the table is handled as the
 * ASCII dialect throughout.
 */
using System.Collections.Generic;
using System.Text;
using Common.Constants;

namespace SOLRANEX.ISOEngine
{
    /// <summary>Makes, fills and reads ISO 8583 messages in the dialect of each message format.</summary>
    public sealed class MessageFactory
    {
        /// <summary>
        /// Most formats share the POS BCD dialect; only FD, AFS and EBS have their own. Formats not
        /// listed here fall to DialectOf's ASCII default.
        /// </summary>
        private static readonly Dictionary<MessageFormat, IsoDialect> Dialects = new Dictionary<MessageFormat, IsoDialect>
        {
            { MessageFormat.FD, IsoDialect.Fd },
            { MessageFormat.AFS, IsoDialect.Afs },
            { MessageFormat.EBS, IsoDialect.Ebs },
            { MessageFormat.ISO87APPProd, IsoDialect.PosBcd },
            { MessageFormat.ISO87BINProd, IsoDialect.PosBcd },
            { MessageFormat.ZALSAVIK, IsoDialect.PosBcd },
            { MessageFormat.ISO8583V87, IsoDialect.PosBcd },
            { MessageFormat.ISO8583V93, IsoDialect.PosBcd },
            { MessageFormat.ZENLADEX, IsoDialect.PosBcd },
            { MessageFormat.CreditCard, IsoDialect.PosBcd },
            { MessageFormat.ISO8583, IsoDialect.PosBcd },
            { MessageFormat.EFINANCE, IsoDialect.PosBcd }
        };

        /// <summary>
        /// Private, so the only instance is Instance.
        /// </summary>
        private MessageFactory()
        {
        }

        public static MessageFactory Instance { get; } = new MessageFactory();

        private static IsoDialect DialectOf(MessageFormat format)
        {
            IsoDialect dialect;
            // Any format not in the table, including one added to MessageFormat later, is read and
            // written as ASCII.
            return Dialects.TryGetValue(format, out dialect) ? dialect : IsoDialect.Ascii;
        }

        /// <summary>A message of the given type (the hexadecimal reading of its four digits) in the format's dialect.</summary>
        public IsoMessage NewMessage(MessageFormat format, int type, bool binary = false)
        {
            var dialect = DialectOf(format);
            // The header starts as the dialect's default; a caller may replace it, for example
            // with a length before a backslash.
            return new IsoMessage { Dialect = dialect, MessageFormat = format, Type = type, IsoHeader = dialect.Header };
        }

        public void SetMessageFieldValue(IsoMessage message, ISOFields field, object value, bool binary = false)
        {
            // The enum overloads only turn the field enum into its number and pass the binary flag
            // on.
            SetMessageFieldValue(message, (int)field, value, binary);
        }

        public void SetMessageFieldValue(IsoMessage message, Common.Constants.ISOFields field, object value, bool binary = false)
        {
            SetMessageFieldValue(message, (int)field, value, binary);
        }

        public void SetMessageFieldValue(IsoMessage message, ISO8583ApplicationLayer.ISOFields field, object value)
        {
            // This overload has no binary flag, so the value is stored as given.
            SetMessageFieldValue(message, (int)field, value);
        }

        /// <summary>Sets a field; with binary, a string value carries bytes, one to a character.</summary>
        public void SetMessageFieldValue(IsoMessage message, int field, object value, bool binary = false)
        {
            if (binary && value is string)
                value = Encoding.GetEncoding(28591).GetBytes((string)value);
            // The layout is looked up by message type as well, so the same field number may be
            // laid out differently in another message type.
            var definition = message.Dialect.Field(field, message.Type);
            // Fixed layouts keep the dialect's length whatever the value: a NUMERIC field of
            // length 12 given "100" stores 12. Variable layouts store the value's own length:
            // bytes count, otherwise the length of its text, and null gives 0. An LLVAR value
            // "12345" stores 5.
            int length = definition.Type == IsoType.NUMERIC || definition.Type == IsoType.ALPHA || definition.Type == IsoType.BINARY
                ? definition.Length
                : value is byte[] ? ((byte[])value).Length : (value == null ? 0 : value.ToString().Length);
            // Setting a field again replaces its earlier value.
            message.SetField(field, new IsoValue(definition.Type, length, value));
        }

        /// <summary>Reads a message (without the length in front of it) in the format's dialect.</summary>
        public IsoMessage ParseMessage(byte[] data, MessageFormat format, bool binary)
        {
            return DialectOf(format).Read(data, format);
        }

        /// <summary>Splits a field made of sub-fields, each with its length in three digits before it.</summary>
        public List<string> ParseSubFieldList(string data)
        {
            // Example: "003abc002de" gives "abc" and "de". Null or an empty string gives an empty
            // list.
            var list = new List<string>();
            int pos = 0;
            // Fewer than three characters left ends the loop, so one or two trailing characters
            // are dropped.
            while (data != null && pos + 3 <= data.Length)
            {
                // A length that is not digits makes int.Parse throw; a length running past the end
                // makes Substring throw.
                int length = int.Parse(data.Substring(pos, 3));
                list.Add(data.Substring(pos + 3, length));
                pos += 3 + length;
            }
            return list;
        }
    }
}
