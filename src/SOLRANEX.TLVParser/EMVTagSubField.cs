using System.Collections.Generic;

namespace SOLRANEX.TLVParser
{
    /// <summary>One sub-field of a host's EMV field: one data object as hexadecimal TLV.</summary>
    public class EMVTagSubField
    {
        public EMVTagSubField(string subField)
        {
            var wrapper = new EMVInfoPlainWrapper();
            wrapper.LoadData(subField);
            Tags = wrapper.ExtractedTLVList;
        }

        public List<TLVObject> Tags { get; private set; }
    }
}
