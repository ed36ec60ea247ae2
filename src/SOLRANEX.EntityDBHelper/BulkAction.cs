/*
 * Ties one status-bearing action to a merchant, terminal or approval batch through three nullable
 * ids, each with its own reference; the class does not require exactly one of them to be set.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkAction
    {
        public int Id { get; set; }
        public Nullable<long> BulkMerchantMasterId { get; set; }
        public Nullable<long> BulkTerminalMasterId { get; set; }
        public Nullable<long> BulkApprovalMasterId { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public int StatusId { get; set; }
        /// <summary>
        /// Nullable, so null is a state apart from false.
        /// </summary>
        public Nullable<bool> OnSpot { get; set; }
    
        public virtual BulkApprovalMaster BulkApprovalMaster { get; set; }
        public virtual BulkMerchantMaster BulkMerchantMaster { get; set; }
        public virtual BulkTerminalMaster BulkTerminalMaster { get; set; }
    }
}
