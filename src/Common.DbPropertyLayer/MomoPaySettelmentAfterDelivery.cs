/*
 * Settlement row for a master transaction: a base amount, a delivery amount, optional commission
 * and logistic fee amounts, settled and refund flags, and a service name.
 */
namespace Common.DbPropertyLayer
{
    public class MomoPaySettelmentAfterDelivery
    {
        public long Id { get; set; }

        public int MerchantRefId { get; set; }

        public long TerminalNodeId { get; set; }

        public long Amount { get; set; }

        public long DeliveryAmount { get; set; }

        public bool IsSettled { get; set; }

        public bool IsRefund { get; set; }

        public long MasterTransactionId { get; set; }

        public long? TransactionId { get; set; }

        /// <summary>
        /// Each amount part has its own nullable original-ID link: this one, delivery, commission
        /// and logistic fees.
        /// </summary>
        public long? OriginalId { get; set; }
        public long? DeliveryOriginalId { get; set; }


        public long? CommissionOriginalId { get; set; }

        public long? CommissionAmount { get; set; }

        public string ServiceName { get; set; }

        public long? LogisticFeesOriginalId { get; set; }

        public long? LogisticFeesAmount { get; set; }
    }
}
