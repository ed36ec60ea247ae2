/*
 * Request contract for a request-to-pay. It carries the payee QR payload and mobile number, a
 * transaction id, amounts, fees, references, and payer and payee notes. Members are plain data
 * with no checks between them.
 */
using Framework.Definitions.DataContract;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class RequestToPayReq : PayLinkRequestBase
    {
        [DataMember] public string MobileNumber { get; set; }
        [DataMember] public string ISOQR { get; set; }
        [DataMember] public Int64 TxnId { get; set; }
        [DataMember] public string Validity { get; set; }
        [DataMember] public string MerchantReference { get; set; }
        /// <summary>
        /// Amount is a decimal, but AmountTrxn and SystemReference are 32-bit ints, while
        /// RequestToPayRes carries SystemReference as 64-bit. A value above int.MaxValue
        /// (2147483647) cannot be sent in these fields.
        /// </summary>
        [DataMember] public decimal Amount { get; set; }
        [DataMember] public int AmountTrxn { get; set; }
        [DataMember] public int SystemReference { get; set; }
        [DataMember] public int Currency { get; set; }
        [DataMember] public string LoyaltyNumber { get; set; }
        [DataMember] public string CustomerLabel { get; set; }
        [DataMember] public string PurposeOfTransaction { get; set; }
        [DataMember] public string BillNumber { get; set; }
        /// <summary>
        /// Tip is only a flag; no tip amount travels in this request.
        /// </summary>
        [DataMember] public bool Tip { get; set; }
        /// <summary>
        /// The fixed and percentage fees are separate decimals, and nothing here combines them with
        /// each other or with Amount.
        /// </summary>
        [DataMember] public decimal ConvenienceFeeFixed { get; set; }
        [DataMember] public decimal ConvenienceFeePercentage { get; set; }
        [DataMember] public string ConsumerMobileNumber { get; set; }
        [DataMember] public string PayerMessage { get; set; }
        [DataMember] public string PayeeNote { get; set; }
        /// <summary>
        /// A single string, so any structure inside it is encoded and decoded by the caller.
        /// </summary>
        [DataMember] public string MomoPaySubMerchantsDataStr { set; get; }
    }
}
