using Common.DbPropertyLayer;
using Framework.Definitions;
using System;
using System.Runtime.Serialization;
namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class ValidateShadowBalanceReq : RequestBase
    {
        /// <summary>
        /// Transaction, fee and tip amounts travel as strings, so any parsing into numbers happens
        /// at the receiver; NetAmount and OriginalTxnAmount are decimals.
        /// </summary>
        [DataMember]
        public string TxnAmount { get; set; }
        [DataMember]
        public Decimal? NetAmount { get; set; }
        [DataMember]
        public string FeeAmount { get; set; }
        [DataMember]
        public string TipAmount { get; set; }
        [DataMember]
        public Merchant CurrentMerchant { get; set; }
        [DataMember]
        public int? TxnTypeId { get; set; }
        [DataMember]
        public string MessageTypeID { get; set; }
        [DataMember]
        public bool IsShadowUpdated { get; set; }
        [DataMember]
        public string TerminalId { get; set; }
        /// <summary>
        /// TrxnId is non-nullable, so an omitted id arrives as 0.
        /// </summary>
        [DataMember]
        public long TrxnId { get; set; }
        [DataMember]
        public Decimal? OriginalTxnAmount { get; set; }
        [DataMember]
        public Decimal? MDRValue { get; set; }
        /// <summary>
        /// With Fee In Respect of Merchant 
        /// </summary>
        [DataMember]
        public Transaction Transaction { get; set; }
        [DataMember]
        public int? CurrencyId { get; set; }
        /// <summary>
        /// IsSetNetAmount is a bool kept beside the nullable NetAmount; when not sent they arrive
        /// as false and null.
        /// </summary>
        [DataMember]
        public bool IsSetNetAmount { get; set; }
        [DataMember]
        public string TxnReference { get; set; }//BillNumber in Momo pay Cases 
        /// <summary>
        /// Contains Delivery Order Amount (Total Purchase Amount) of MomoPay respect 
        /// of merchant only
        /// </summary>
        [DataMember]
        public decimal MomoPayOrderTotalDeliveryAmount { get; set; }
        /// <summary>
        /// Contains Commission Amount for MomoPay respect of Payer
        /// </summary>
        [DataMember]
        public decimal MomoPayCommissionAmount { get; set; }
    }
}
