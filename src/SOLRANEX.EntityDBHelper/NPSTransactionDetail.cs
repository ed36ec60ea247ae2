/*
 * Holds extra card fields for one transaction: the encrypted card number, capture date and tokens.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class NPSTransactionDetail
    {
        public long Id { get; set; }
        public string EncryptedCardNo { get; set; }
        public Nullable<long> TransactionId { get; set; }
        /// <summary>
        /// A string, not a DateTime, so any date logic needs parsing first.
        /// </summary>
        public string CaptureDate { get; set; }
        public string ExternalReceiptToken { get; set; }
        public string Token3D { get; set; }
    
        public virtual Transaction Transaction { get; set; }

    }
}
