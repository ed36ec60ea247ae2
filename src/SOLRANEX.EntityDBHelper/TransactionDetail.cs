/*
 * Extra data for one transaction keyed by TransactionId: optional installment months, IP address,
 * device fingerprint and source string.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionDetail
    {
        public long TransactionId { get; set; }
        public Nullable<int> InstallmentMonths { get; set; }
        public string IPAddress { get; set; }
        public string DeviceFingerprint { get; set; }
        public string TxnSource { get; set; }
    }
}
