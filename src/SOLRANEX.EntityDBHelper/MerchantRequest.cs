/*
 * Holds one merchant support request with its type, terminal, severity, creator and close details,
 * and owns the thread of messages posted under it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantRequest
    {
        public MerchantRequest()
        {
            // Starts empty, so messages can be added to a new request before it is saved.
            this.MerchantRequestMessages = new HashSet<MerchantRequestMessage>();
        }
    
        public int Id { get; set; }
        public int RequestTypeID { get; set; }
        public System.DateTime RequestDateTime { get; set; }
        public int MerchantRefID { get; set; }
        /// <summary>
        /// Nullable, so it has three states; a null check alone does not tell a handled request
        /// from one that was never set.
        /// </summary>
        public Nullable<bool> isHandled { get; set; }
        public string Details { get; set; }
        /// <summary>
        /// CloseDate and ClosedBy are set apart from each other; nothing here keeps them in step.
        /// </summary>
        public Nullable<System.DateTime> CloseDate { get; set; }
        public string ClosedBy { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Required, while SeverityTypeID and CreatorID below may be null.
        /// </summary>
        public int TerminalNodeId { get; set; }
        public Nullable<int> SeverityTypeID { get; set; }
        public Nullable<int> CreatorID { get; set; }
    
        public virtual Merchant Merchant { get; set; }
        public virtual ICollection<MerchantRequestMessage> MerchantRequestMessages { get; set; }
        public virtual MerchantRequestType MerchantRequestType { get; set; }
        /// <summary>
        /// Spelled as the type is named; rename both together if at all.
        /// </summary>
        public virtual SupportTiecktSeverityType SupportTiecktSeverityType { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
