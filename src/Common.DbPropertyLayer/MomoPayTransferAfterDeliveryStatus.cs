/*
 * Transfer status row for a transaction: the transfer time, a status from the Common.Constants
 * enum, a callback URL, currency, merchant and bank, a settled flag, and net and refund amounts.
 */
using Common.Constants;
using System;

namespace Common.DbPropertyLayer
{
    public class MomoPayTransferAfterDeliveryStatus
    {
        public long Id { get; set; }
        public long TransactionId { get; set; }
        public DateTime TransferDateTime { get; set; }
        public MomoPayTransferAfterDeliveryStatusEum Status { get; set; }
        public string CallBackRequestURL { get; set; }
        public int CurrencyId { get; set; }
        public long MerchantRefId { get; set; }
        public long BankId { get; set; }
        public bool IsSettled { get; set; }
        /// <summary>
        /// Amounts here are decimals, while the MomoPay refund and settlement rows above use longs.
        /// </summary>
        public decimal NetAmount { get; set; }
        public decimal RefundAmount { get; set; }
        public decimal RefundDeliveryAmount { get; set; }
    }    
}
