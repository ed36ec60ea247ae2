/*
 * Logs one notification to a merchant: the request and response text, a status, a try count and
 * the last try time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantNotification
    {
        public int Id { get; set; }
        public int MerchantRefId { get; set; }
        public Nullable<int> TxnId { get; set; }
        public System.DateTime CreateDate { get; set; }
        public Nullable<System.DateTime> LastTryDate { get; set; }
        /// <summary>
        /// Plain int, so it is 0 on a new instance, while LastTryDate stays null until it is set.
        /// </summary>
        public int TrialCount { get; set; }
        public int Status { get; set; }
        public string Request { get; set; }
        public string Response { get; set; }
    }
}
