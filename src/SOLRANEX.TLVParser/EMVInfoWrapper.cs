/*
 * Reads EMV chip data given as hexadecimal BER-TLV into one flat list of data objects, then fills
 * the card and terminal properties from that list. LoadData is the entry point. Parse walks the
 * string and recurses into constructed templates. ValueOf picks the first object of a tag from the
 * list Parse built, and Text turns a hex value into ASCII. Each call starts a new list, so ValueOf
 * must run after Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SOLRANEX.TLVParser
{
    /// <summary>The EMV data of a chip card transaction (field 55) read into its data objects and the values the terminal shows.</summary>
    public abstract class EMVInfoWrapper
    {
        /// <summary>
        /// Objects are kept in the order read, with a template before the objects inside it, so the
        /// outer occurrence of a repeated tag wins in ValueOf.
        /// </summary>
        public List<TLVObject> ExtractedTLVList { get; set; }
        public string ApplicationID { get; set; }
        public string ApplicationLabel { get; set; }
        public string ApplicationName { get; set; }
        public string CardHolderName { get; set; }
        public string OnlinePinBlock { get; set; }
        public string Track2Data { get; set; }
        public string CardSeqNum { get; set; }
        public bool SignatureRequired { get; set; }

        /// <summary>Reads the hexadecimal TLV data; the objects inside a template are listed after it.</summary>
        public void LoadData(string iccHex)
        {
            ExtractedTLVList = new List<TLVObject>();
            // A null input reads as empty, which gives an empty list and leaves every string
            // property null.
            Parse((iccHex ?? string.Empty).Trim(), ExtractedTLVList);

            // Falls back from 4F to 9F06 to 84 and takes the first of them present.
            ApplicationID = ValueOf("4F") ?? ValueOf("9F06") ?? ValueOf("84");
            ApplicationLabel = Text(ValueOf("50"));
            ApplicationName = Text(ValueOf("9F12")) ?? ApplicationLabel;
            CardHolderName = Text(ValueOf("5F20"));
            if (CardHolderName != null)
                CardHolderName = CardHolderName.Trim();
            OnlinePinBlock = ValueOf("99");
            var track2 = ValueOf("57");
            // Drops the trailing F padding and turns the D separator into '=', e.g. 1234D5678F
            // becomes 1234=5678.
            Track2Data = track2 == null ? null : track2.ToUpperInvariant().TrimEnd('F').Replace('D', '=');
            CardSeqNum = ValueOf("5F34");

            // CVM results (9F34): the method performed; 1E is signature, 03 and 05 are a PIN with signature
            var cvm = ValueOf("9F34");
            // When 9F34 is absent or shorter than one byte, SignatureRequired keeps the value it
            // had before this call.
            if (cvm != null && cvm.Length >= 2)
            {
                // Only the low six bits name the method, so the mask drops the top two bits and 5E
                // reads as 1E.
                int method = Convert.ToInt32(cvm.Substring(0, 2), 16) & 0x3F;
                SignatureRequired = method == 0x1E || method == 0x03 || method == 0x05;
            }
        }

        private string ValueOf(string tag)
        {
            var tlv = ExtractedTLVList.FirstOrDefault(t => t.TagStr == tag);
            return tlv == null ? null : tlv.Value;
        }

        private static string Text(string hex)
        {
            if (hex == null)
                return null;
            // An odd last hex digit is ignored because the length is halved with integer division.
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return Encoding.ASCII.GetString(bytes);
        }

        private static void Parse(string hex, List<TLVObject> list)
        {
            int pos = 0;
            // Each object needs at least a one-byte tag and a one-byte length, which is four hex
            // digits, so fewer left over are not read.
            while (pos + 4 <= hex.Length)
            {
                int tagStart = pos;
                int first = Convert.ToInt32(hex.Substring(pos, 2), 16);
                pos += 2;
                // When the low five bits are all set, the tag has more than one byte, e.g. 9F1A:
                // 1A is below 80, so the tag ends after it.
                if ((first & 0x1F) == 0x1F)
                {
                    // later tag bytes follow while their high bit is set
                    while (Convert.ToInt32(hex.Substring(pos, 2), 16) >= 0x80)
                        pos += 2;
                    pos += 2;
                }
                string tag = hex.Substring(tagStart, pos - tagStart);
                int length = Convert.ToInt32(hex.Substring(pos, 2), 16);
                pos += 2;
                // Above 80, the low seven bits count the length bytes that follow, e.g. 82 0104
                // gives 260 bytes.
                if (length > 0x80)
                {
                    int count = length & 0x7F;
                    length = Convert.ToInt32(hex.Substring(pos, 2 * count), 16);
                    pos += 2 * count;
                }
                // A value that would run past the end of the string throws instead of being cut
                // short.
                if (pos + 2 * length > hex.Length)
                    throw new FormatException("EMV data ends inside tag " + tag);
                string value = hex.Substring(pos, 2 * length);
                pos += 2 * length;
                list.Add(new TLVObject(tag, value));
                // Bit 20 marks a constructed object, whose value is parsed as TLV so that its
                // objects are added after it.
                if ((first & 0x20) != 0)
                    Parse(value, list);
            }
        }
    }
}
