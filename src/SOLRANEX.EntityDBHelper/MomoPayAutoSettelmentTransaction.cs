/*
 * Records one transaction queued for settlement, with create and settle dates and a refund flag.
 * It can point to another row of the same type through OriginalId.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MomoPayAutoSettelmentTransaction
    {
        public MomoPayAutoSettelmentTransaction()
        {
            // Starts empty so linked rows can be added to a new instance.
            this.MomoPayAutoSettelmentTransactions1 = new HashSet<MomoPayAutoSettelmentTransaction>();
        }
    
        public long Id { get; set; }
        public long TransactionId { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> SettelmentDate { get; set; }
        public bool IsSettled { get; set; }
        public bool IsRefund { get; set; }
        /// <summary>
        /// Nullable, so a row need not link to another.
        /// </summary>
        public Nullable<long> OriginalId { get; set; }
    
        /// <summary>
        /// A collection and a single reference of this type let rows link to each other, for
        /// example a refund to its original.
        /// </summary>
        public virtual ICollection<MomoPayAutoSettelmentTransaction> MomoPayAutoSettelmentTransactions1 { get; set; }
        public virtual MomoPayAutoSettelmentTransaction MomoPayAutoSettelmentTransaction1 { get; set; }
        public virtual Transaction Transaction { get; set; }
    }
}
