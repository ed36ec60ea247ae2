/*
 * Adds a long SystemReference and a MerchantReference string to the PayLink response fields.
 */
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PayByCashRes : PayLinkResponseBase
    {
        [DataMember]
        public long SystemReference { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }
    }
}
