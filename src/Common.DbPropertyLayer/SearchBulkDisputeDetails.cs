/*
 * Holds a slimmer form of BulkDisputeDetails, with the same names and types for merchant ids,
 * amount text, status, messages and row number.
 */
namespace Common.DbPropertyLayer
{
    public class SearchBulkDisputeDetails
    {
        public virtual string MerchantId { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual string Amount { get; set; }
        public virtual int Status { get; set; }
        public virtual string ValidationMessage { get; set; }
        public virtual string InsertionMessage { get; set; }
        public virtual int RowNum { get; set; }
    }
}
