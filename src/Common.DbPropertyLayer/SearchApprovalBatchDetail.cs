/*
 * Shapes rows returned by approval batch searches. SearchApprovalBatchDetail describes one
 * transaction in a batch, SearchApprovalBatch extends ApprovalBatch with maker and checker names
 * and an error message, and SearchApprovalBatchId holds only an id. TotalCount sits on each row,
 * so the overall count travels with every row.
 */
namespace Common.DbPropertyLayer
{
    public class SearchApprovalBatchDetail
    {
        public virtual int TotalCount { get; set; }
        public virtual long TxnId { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string TerminalId { get; set; }
        public virtual decimal NetAmount { get; set; }
        public virtual decimal MDRCalcValue { get; set; }
        public virtual decimal ConsumerAmount { get; set; }
        public virtual bool IsSettled { get; set; }
        public virtual bool IsSuspect { get; set; }
        public virtual int? StatusId { get; set; }
        public virtual bool? IsWithdrawal { get; set; }
        public virtual string Message { get; set; }
        /// <summary>
        /// CurrencyID and DecimalPlace are not virtual, unlike the other members, so a subclass or
        /// proxy cannot override them.
        /// </summary>
        public int CurrencyID { get; set; }
        public int DecimalPlace { get; set; }
    }
    public class SearchApprovalBatch : ApprovalBatch
    {
        public virtual int TotalCount { get; set; }
        public virtual string MakerName { get; set; }
        public virtual string CheckerName { get; set; }
        public virtual string MessageError { get; set; }
    }
    public class SearchApprovalBatchId
    {
        public virtual long Id { get; set; }
    }
}
