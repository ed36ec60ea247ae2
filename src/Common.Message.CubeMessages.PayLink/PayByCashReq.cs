/*
 * Cash payment request with a long amount, an int currency code, an email and mobile number for
 * contact, and a merchant reference string.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PayByCashReq : PayLinkRequestBase
    {
        /// <summary>
        /// AmountTrxn is a long and holds no fractional part; its units are not fixed by this type.
        /// </summary>
        [DataMember]
        public long AmountTrxn { get; set; }

        [DataMember]
        public int CurrencyCodeTrxn { get; set; }

        [DataMember]
        public string email { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }

        [DataMember]
        public string MobileNo { get; set; }
    }
}
