/*
 * A notification with Message and MessageAr texts, From and To parties with names, a required
 * Date, seen, deleted and paid flags, and optional transaction id, PWMS transaction id, QR string
 * and merchant link.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class UserNotification
    {
        public long Id { get; set; }
        public string Message { get; set; }
        public System.DateTime Date { get; set; }
        public Nullable<long> TransId { get; set; }
        public bool IsSeen { get; set; }
        /// <summary>
        /// IsDeleted flags the notification without removing it.
        /// </summary>
        public bool IsDeleted { get; set; }
        public string MessageAr { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }
        public string To { get; set; }
        public string ToName { get; set; }
        public Nullable<int> PWMSTransId { get; set; }
        public string ISOQR { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public bool IsPaid { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
