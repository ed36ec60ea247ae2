/*
 * Request and response for sending one request-to-pay from a merchant terminal to a receiver's
 * mobile number. The request carries the amount, tips and convenience fee settings, bill and
 * customer details, and free-text notes, and the response returns a single reference string.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SendR2PReq : TransformRequestBase
    {
      
        [DataMember()]
        public int? MerchantRefId { get; set; }
        [DataMember()]
        public int TerminalNodeId { get; set; }
        [DataMember()]
        public string ReceiverMobileNumber { get; set; }
        /// <summary>
        /// The amount and both fee fields are decimals, so fractional currency values stay exact
        /// rather than going through binary floating point.
        /// </summary>
        [DataMember()]
        public decimal TxnAmount { get; set; }
        [DataMember()]
        public bool TipsEnabled { get; set; }
        /// <summary>
        /// The fixed and percentage fees are separate plain decimals, each defaulting to zero when
        /// the sender omits it.
        /// </summary>
        [DataMember()]
        public decimal FixedConvenienceFees { get; set; }
        [DataMember()]
        public decimal PercentageConvenienceFees { get; set; }
        [DataMember()]
        public string BillNumber { get; set; }
        [DataMember()]
        public string MobileNumber { get; set; }
        [DataMember()]
        public string LoyaltyNumber { get; set; }
        [DataMember()]
        public string CustomerLabel { get; set; }

        [DataMember()]
        public string PurposeOfTransaction { get; set; }
        [DataMember()]
        public string TransactionReference { get; set; }
        /// <summary>
        /// ReceiverType and MerchantRefId are nullable, while TerminalNodeId is a plain int that
        /// defaults to zero if omitted.
        /// </summary>
        [DataMember()]
        public int? ReceiverType { get; set; }

        [DataMember()]
        public string PayerMessage { get; set; }

        [DataMember()]
        public string PayeeNote { get; set; }

    }

    [DataContract]
    public class SendR2PRes : TransformResponseBase
    {
        [DataMember()]
        public string MoMoPayR2PRef { get; set; }
    }
}
