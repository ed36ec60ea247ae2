/*
 * A transaction type definition with processing code, message type id, two display names, channel,
 * refund and report flags, and an optional message format link.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionType1
    {
        public int TransactionTypeId { get; set; }
        public string TransactionType { get; set; }
        public string ProcessingCode { get; set; }
        public string MessageTypeID { get; set; }
        /// <summary>
        /// IsOffline is nullable, so null differs from false.
        /// </summary>
        public Nullable<bool> IsOffline { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNameAr { get; set; }
        public bool IsRefund { get; set; }
        public int TransactionChannel { get; set; }
        public Nullable<int> CommunicationMessageFormatId { get; set; }
        /// <summary>
        /// MessageFormat is a string held beside the optional CommunicationMessageFormatId link.
        /// </summary>
        public string MessageFormat { get; set; }
        public bool DisplayForReport { get; set; }
        public Nullable<int> DTFTxnActionCode { get; set; }
    
        public virtual CommunicationMessageFormat CommunicationMessageFormat { get; set; }
    }
}
