/*
 * Holds extra details for one transaction: an optional installment count, the client IP address, a
 * device fingerprint and a source label.
 */
namespace Common.DbPropertyLayer
{
   public class TransactionDetails
    {
        public virtual long TransactionId { get; set; }
        public virtual int? InstallmentMonths { get; set; }
        public virtual string IPAddress { get; set; }
        public virtual string DeviceFingerprint { get; set; }
        public virtual string TxnSource { get; set; }

    }
}
