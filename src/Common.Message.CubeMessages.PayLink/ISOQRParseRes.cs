/*
 * Response contract for a parsed ISOQR payload. It carries raw decimal amounts, preformatted
 * string versions of those amounts, merchant and order identifiers, recipient fields and a list of
 * extra data fields.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using Common.Message.IntegrationMessages.MPayment.ISOQR;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class ISOQRParseRes : PayLinkResponseBase
    {
        /// <summary>
        /// The decimal amounts fall back to zero when a member is missing, so a zero cannot be told
        /// apart from an absent value.
        /// </summary>
        [DataMember]
        public bool HasExchangeRate { get; set; }
        [DataMember]
        public decimal FeesAmount { get; set; }
        [DataMember]
        public decimal ExchangeFeesAmount { get; set; }
        [DataMember]
        public decimal ConvertedAmount { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencyName { get; set; }
        /// <summary>
        /// FormatedConvertedAmount and FormatedAmount are display strings kept next to the
        /// decimals. Because DataMember sets no Name, their spelling is also their serialized name.
        /// </summary>
        [DataMember]
        public string FormatedConvertedAmount { get; set; }

        [DataMember]
        public string FormatedAmount { get; set; }
        [DataMember]
        public string TotalFeesAmount { get; set; }
        [DataMember]
        public string TotalAmount { get; set; }
        [DataMember]
        public string ExRateEquation { get; set; }
        [DataMember]
        public string MID { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// TxnId is an int, the same type as SendM2MReq.TxnId. OrderId and the fee and conversion
        /// amounts also match members of that request.
        /// </summary>
        [DataMember]
        public int TxnId { get; set; }
        [DataMember]
        public string MName { get; set; }
        [DataMember]
        public long ReceiverCountryId { get; set;}
        [DataMember]
        public string To { get; set; }
        [DataMember]

        public string ToMessage { get; set; }

        /// <summary>
        /// FeesField resolves to the class declared beside SendM2MReq in this namespace, because
        /// members of the enclosing namespace take precedence over imported namespaces. SendM2MReq
        /// uses the same type for its AdditionalDataFields.
        /// </summary>
        [DataMember]
        public List<FeesField> AdditionalDataFields { get; set; }

        [DataMember]
        public bool IsPerson { get; set; }

        
    }
}
