using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SOLRANEX.TLVParser
{
    /// <summary>Carries EMV data objects in a host field of sub-fields, each with its length in three digits before it.</summary>
    public static class EMVSubFeildsMapper
    {
        public static string MapEMVTagsTOSubFields(List<TLVObject> tags)
        {
            var builder = new StringBuilder();
            foreach (var tlv in tags)
            {
                string data = tlv.ToString();
                builder.Append(data.Length.ToString("D3")).Append(data);
            }
            return builder.ToString();
        }

        /// <summary>The sub-fields' data objects joined into one hexadecimal TLV string, as the terminal takes it.</summary>
        public static string EMVListToString(List<EMVTagSubField> subFields)
        {
            return string.Concat(subFields.SelectMany(s => s.Tags).Select(t => t.ToString()));
        }
    }
}
