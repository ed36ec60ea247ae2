/*
 * Request and response for querying a single EPG transaction by ID. QueryTransactionReq wraps an
 * EPGQueryTransaction, which adds only a transaction ID to the shared fields. QueryTransactionRes
 * carries an EPGQueryTransactionRes, whose nested Account, Customer, Details, Payer, Status2,
 * Transaction2 and Usage parts describe the transaction.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class QueryTransactionReq : EPGReq
    {
        public EPGQueryTransaction QueryTransaction { get; set; }
    }

    public class EPGQueryTransaction : SharedReq
    {
        public string TransactionID { get; set; }
    }

    public class QueryTransactionRes : EPGRes
    {
        public EPGQueryTransactionRes Transaction { get; set; }
    }

    public class EPGQueryTransactionRes
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public Account Account { get; set; }
        public Customer Customer { get; set; }
        public Details Details { get; set; }
        public Payer Payer { get; set; }
        /// <summary>
        /// This is typed as object, so its runtime shape depends on whatever deserializer fills it,
        /// and readers must cast or inspect it before use.
        /// </summary>
        public object ResponseParameters { get; set; }
        public Status2 Status { get; set; }
        public Transaction2 Transaction { get; set; }
        public string TransactionTags { get; set; }
        public Usage Usage { get; set; }
        /// <summary>
        /// DetailsCount is a string and must be parsed before it can be used as a number.
        /// </summary>
        public string DetailsCount { get; set; }
        public string ResponseClass { get; set; }
        public string ResponseClassDescription { get; set; }
        public string Language { get; set; }
        public string UniqueID { get; set; }
    }
}
