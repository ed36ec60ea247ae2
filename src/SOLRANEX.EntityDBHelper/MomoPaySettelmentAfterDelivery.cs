/*
 * Holds one amount held back for settlement after delivery for a merchant and terminal, with
 * separate delivery and commission amounts. It links to other rows of its own type through up to
 * three original ids.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MomoPaySettelmentAfterDelivery
    {
        public MomoPaySettelmentAfterDelivery()
        {
            // Both sets start empty so linked rows can be added before saving.
            this.MomoPaySettelmentAfterDelivery1 = new HashSet<MomoPaySettelmentAfterDelivery>();
            this.MomoPaySettelmentAfterDelivery11 = new HashSet<MomoPaySettelmentAfterDelivery>();
        }
    
        public long Id { get; set; }
        public Nullable<long> OriginalId { get; set; }
        public int MerchantRefId { get; set; }
        public int TerminalNodeId { get; set; }
        /// <summary>
        /// Amount and DeliveryAmount are required longs, while CommissionAmount is nullable; read
        /// it with a null check.
        /// </summary>
        public long Amount { get; set; }
        public long DeliveryAmount { get; set; }
        public bool IsSettled { get; set; }
        public bool IsRefund { get; set; }
        public Nullable<long> TransactionId { get; set; }
        public Nullable<long> MasterTransactionId { get; set; }
        /// <summary>
        /// OriginalId, DeliveryOriginalId and CommissionOriginalId are each nullable, so a row may
        /// link to none, some or all of them.
        /// </summary>
        public Nullable<long> DeliveryOriginalId { get; set; }
        public Nullable<long> CommissionOriginalId { get; set; }
        public Nullable<long> CommissionAmount { get; set; }
    
        public virtual Merchant Merchant { get; set; }
        /// <summary>
        /// There are two pairs of self links: 1 with 2, and 11 with 3. The names don't say which
        /// original id each pair follows, so check the mapping before use.
        /// </summary>
        public virtual ICollection<MomoPaySettelmentAfterDelivery> MomoPaySettelmentAfterDelivery1 { get; set; }
        public virtual MomoPaySettelmentAfterDelivery MomoPaySettelmentAfterDelivery2 { get; set; }
        public virtual ICollection<MomoPaySettelmentAfterDelivery> MomoPaySettelmentAfterDelivery11 { get; set; }
        public virtual MomoPaySettelmentAfterDelivery MomoPaySettelmentAfterDelivery3 { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual Transaction Transaction { get; set; }
    }
}
