using System;

namespace SOLRANEX.TLVParser
{
    /// <summary>One BER-TLV data object of EMV card data: tag and value in hexadecimal.</summary>
    public class TLVObject
    {
        public TLVObject(string tagHex, string valueHex)
        {
            TagStr = tagHex.ToUpperInvariant();
            TagInt = Convert.ToInt32(TagStr, 16);
            Value = valueHex;
        }

        public string TagStr { get; set; }

        public int TagInt { get; set; }

        /// <summary>The value in hexadecimal.</summary>
        public string Value { get; set; }

        /// <summary>Tag, length (BER: one byte below 128, else 81 or 82 and the length) and value, in hexadecimal.</summary>
        public override string ToString()
        {
            int length = (Value ?? string.Empty).Length / 2;
            string lengthHex = length < 0x80 ? length.ToString("X2") : length < 0x100 ? "81" + length.ToString("X2") : "82" + length.ToString("X4");
            return TagStr + lengthHex + Value;
        }
    }
}
