/*
 * Response for the GetBraroNiaCodeRedUPG call: several merchant identifiers, a QR string in ISOQR
 * with its height and width, and bank branding.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class GetBraroNiaCodeRedUPGRes : TransformResponseBase
    {
        [DataMember]
        public string ISOQR { get; set; }
       
        [DataMember]
        public string MerchantId { get; set; }
        
        [DataMember]
        public string MerchantName { get; set; }
        
        [DataMember]
        public string TahweelMerchantId { get; set; }

        [DataMember]
        public string mVisaMerchantId { get; set; }
        
        /// <summary>
        /// The logo travels as a string with its format named separately in BankLogoFormat, so a
        /// consumer needs both values to show it.
        /// </summary>
        [DataMember]
        public string BankLogo { get; set; }
        
        [DataMember]
        public string BankLogoFormat { get; set; }
        
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public int CodeTagQRHeight { get; set; }

        [DataMember]
        public int CodeTagQRWidth { get; set; }
    }
}
