/*
 * Flattens one approval pipeline entry: id, creation date and optional checking date, status,
 * action and operation type codes, reject reason, maker, checker and destination names, an error
 * message, and TotalCount.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SearchApprovalPipeline
    {
        public virtual Int32 TotalCount { get; set; }
        public virtual Int64 Id { get; set; }
        public virtual DateTime CreationDate { get; set; }
        public virtual Nullable<DateTime> CheckingDate { get; set; }
        public virtual Int32 Status { get; set; }
        public virtual Int32 ActionType { get; set; }
        public virtual Int32 OperationType { get; set; }
        public virtual string RejectReason { get; set; }
        public virtual string MakerName { get; set; }
        public virtual string CheckerName { get; set; }
        public virtual string DestinationName { get; set; }

        public virtual string MessageError { get; set; }
    }
}
