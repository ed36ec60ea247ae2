/*
 * Report categories; the Fraud aliases and All share values with Merchant, Transaction and Both.
 */
namespace SOLRANEX.Utilities
{
    public enum ReportType
    {
        Merchant,
        Transaction,
        Both,
        FraudMerchant = Merchant,
        FraudTransaction = Transaction,
        All = Both
    };


}
