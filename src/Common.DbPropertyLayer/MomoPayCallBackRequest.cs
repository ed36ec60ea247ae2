/*
 * Gathers one callback's data: type, status and processing flag, merchant and terminal, response
 * text, mobile number, amounts in long units, callback and base URLs, API user and password, and
 * master and sub-merchant fields.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MomoPayCallBackRequest
    {
        public virtual long Id { get; set; }

        /// <summary>
        /// IdGuid is a second key held as a Guid beside the long Id.
        /// </summary>
        public virtual Guid IdGuid { get; set; }

        public virtual int CallBackType { get; set; }

        public virtual int CallBackStatus { get; set; }

        public virtual int? MerchantRefId { get; set; }

        public virtual long? TerminalNodeId { get; set; }

        public virtual string ResponseStr { get; set; }

        public virtual string MobileNumber { get; set; }

        public virtual long? TransactionId { get; set; }

        /// <summary>
        /// From here down, properties are not virtual, unlike the ones above.
        /// </summary>
        public bool IsProcessing { get; set; }

        public string MomoPaySubMerchantsData { get; set; }

        public string CallBackURL { get; set; }

        public int HostRefId { get; set; }

        public long TransactionAmount { get; set; }

        public string AuthReqId { get; set; }

        public bool IsMomo { get; set; }

        public long? MasterTransactionId { get; set; }

        public bool IsMaster { get; set; }


        /// <summary>
        /// Delivery amount and logistic fees are nullable longs, so either may be absent.
        /// TransactionAmount, a plain long, always holds a value.
        /// </summary>
        public long? TransactionDeliveryAmount { get; set; }
        
        public string BaseURL { get; set; }

        public string MerchantReference { get; set; }

        public string MomoPayApiUser { get; set; }

        public string MomoPayApiPassword { get; set; }

        public long? TransactionLogisticFees { get; set; }
    }
}
