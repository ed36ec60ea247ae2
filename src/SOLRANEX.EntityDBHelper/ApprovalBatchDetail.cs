/*
 * Ties one transaction id to a batch with an optional status and message.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class ApprovalBatchDetail
    {
        public int Id { get; set; }
        public long BatchId { get; set; }
        public int TxnId { get; set; }
        public int? StatusId { get; set; }
        public string Message { get; set; }
    }
}
