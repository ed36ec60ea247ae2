/*
 * Order status report that carries the amount, currency, merchant reference and contact details.
 * It also holds the transaction kind and status typed from PushPaymentOrderEnums, and string
 * timestamps.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    public class PushOrderStatusRes : PayLinkResponseBase
    {
        [DataMember]
        public long OrderId { get; set; }
        [DataMember]
        public long AmountTrxn { get; set; }
        [DataMember]
        public int Currency { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        /// <summary>
        /// TxnType uses an enum type from PushPaymentOrderEnums, unlike
        /// OrderDetailsByOrderIdInqRes, which sends its codes as plain ints.
        /// </summary>
        [DataMember]
        public PushPaymentOrderEnums.PushOrderTxnType TxnType { get; set; }
        /// <summary>
        /// Both ids are nullable, so an absent original or transaction id stays null rather than 0.
        /// </summary>
        [DataMember]
        public long? OriginalTxnId { get; set; }
        [DataMember]
        public long? TxnId { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public PushPaymentOrderEnums.PushOrderStatus Status { get; set; }
        /// <summary>
        /// Time when order will expire
        /// </summary>
        [DataMember]
        public string ExpiryDateTime { get; set; }
        /// <summary>
        /// Time when order is created
        /// </summary>
        [DataMember]
        public string CreationTime { get; set; }
        /// <summary>
        /// UpdateTime is a string, like ExpiryDateTime and CreationTime, so no date format is
        /// enforced here.
        /// </summary>
        [DataMember]
        public string UpdateTime { get; set; }

    }
}
