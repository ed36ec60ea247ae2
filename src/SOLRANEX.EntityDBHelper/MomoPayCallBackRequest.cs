/*
 * Stores one incoming callback for a payment: its type and status, the raw response, the merchant,
 * terminal and transaction links, and amounts. It also carries the URLs and API credentials used
 * with it. IsProcessing marks a row that is in work.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MomoPayCallBackRequest
    {
        public long Id { get; set; }
        /// <summary>
        /// A plain Guid, apart from the long Id key.
        /// </summary>
        public System.Guid IdGuid { get; set; }
        public int CallBackType { get; set; }
        public int CallBackStatus { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public string ResponseStr { get; set; }
        public string MobileNumber { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        public Nullable<long> TransactionId { get; set; }
        /// <summary>
        /// Plain bool, false on a new row until set.
        /// </summary>
        public bool IsProcessing { get; set; }
        public string MomoPaySubMerchantsData { get; set; }
        public Nullable<int> HostRefId { get; set; }
        public string CallBackURL { get; set; }
        /// <summary>
        /// Whole-number longs; TransactionDeliveryAmount is a separate nullable value.
        /// </summary>
        public Nullable<long> TransactionAmount { get; set; }
        public string AuthReqId { get; set; }
        public bool IsMomo { get; set; }
        /// <summary>
        /// MasterTransactionId and IsMaster sit beside TransactionId, so a row can refer to both
        /// its own and a master transaction.
        /// </summary>
        public Nullable<long> MasterTransactionId { get; set; }
        public bool IsMaster { get; set; }
        public Nullable<long> TransactionDeliveryAmount { get; set; }
        public string BaseURL { get; set; }
        public string MerchantReference { get; set; }
        public string MomoPayApiUser { get; set; }
        public string MomoPayApiPassword { get; set; }
    
        public virtual Merchant Merchant { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual Transaction Transaction { get; set; }
    }
}
