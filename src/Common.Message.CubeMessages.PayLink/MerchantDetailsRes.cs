/*
 * Merchant details reply that adds the name, mobile number, and category code id and name to the
 * PayLink response fields.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MerchantDetailsRes : PayLinkResponseBase
    {

        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        /// <summary>
        /// CategoryCodeId is nullable, so an unset id is null rather than 0.
        /// </summary>
        [DataMember]
        public int? CategoryCodeId { get; set; }
        [DataMember]
        public string CategoryCodeName { get; set; }
    }
}
