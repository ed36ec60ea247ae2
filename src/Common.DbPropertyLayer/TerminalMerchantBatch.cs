/*
 * Holds one batch: node and merchant references, a decimal BatchId, a status code, optional open
 * and close dates, and who closed it.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TerminalMerchantBatch
    {
        /// <summary>
        /// An empty constructor, so every field starts at its default value.
        /// </summary>
        public TerminalMerchantBatch()
        {
            
        }
        public virtual Int64 Id { get; set; }
        public virtual Int32 NodeId { get; set; }
        public virtual Int32 MerchantRefId { get; set; }
        public virtual decimal BatchId { get; set; }
        public virtual Int32 Status { get; set; }
        public virtual DateTime? OpenDate { get; set; }
        public virtual DateTime? CloseDate { get; set; }
        public virtual string ClosedBy { get; set; }
    }
}
