/*
 * Records one transfer after delivery with its time, status, callback URL, currency, bank and the
 * net and refund amounts.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MomoPayTransferAfterDeliveryStatu
    {
        public long Id { get; set; }
        public long TransactionId { get; set; }
        public System.DateTime TransferDateTime { get; set; }
        public int Status { get; set; }
        public string CallBackRequestURL { get; set; }
        public int CurrencyId { get; set; }
        public long MerchantRefId { get; set; }
        public long BankId { get; set; }
        public bool IsSettled { get; set; }
        /// <summary>
        /// Decimals here, while MomoPaySettelmentAfterDelivery holds amounts as long, so convert
        /// when moving values between them.
        /// </summary>
        public decimal NetAmount { get; set; }
        public decimal RefundAmount { get; set; }
        public decimal RefundDeliveryAmount { get; set; }
    }
}
