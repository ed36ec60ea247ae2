/*
 * Records one request raised for a merchant with its type, time, terminal node, details, and
 * optional severity, creator, bank and branch. IsHandled is a nullable bool, so it can be unset as
 * well as true or false. CloseDate, ClosedBy and Comments hold the closing details.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantRequest
    {
        public virtual int Id { get; set; }
        public virtual int RequestTypeId { get; set; }
        public virtual DateTime RequestDateTime { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual bool? IsHandled { get; set; }
        public virtual string Details { get; set; }
        public virtual DateTime? CloseDate { get; set; }
        public virtual string ClosedBy { get; set; }
        public virtual string Comments { get; set; }
        public virtual int TerminalNodeId { get; set; }
        public virtual int? SeverityTypeId { get; set; }
        public virtual int? CreatorId { get; set; }
        public virtual long? BankId { get; set; }
       
        /// <summary>
        /// MerchantBranchId is not virtual, unlike the other members.
        /// </summary>
        public long? MerchantBranchId { get; set; }
    }
}
