/*
 * Request contract that carries an anonymous secure hash, its transaction date string, a merchant
 * reference and an optional amount.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class LBAnonymousSecureHashReq : PayLinkRequestBase
    {
        [DataMember]
        public string SecureHashAnonymous { get; set; }

        [DataMember]
        public string TransactionDateAnonymous { get; set; }

        /// <summary>
        /// Amount is a nullable int, unlike the decimal amounts in the other contracts, so null
        /// means the amount was not supplied.
        /// </summary>
        [DataMember]
        public int? Amount { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }
    }
}
