/*
 * Settlement kinds numbered zero to five, plus ALLTypes fixed at 100.
 */
namespace SOLRANEX.Utilities
{
    public enum SettlementType
    {
        DTF,
        ClearingFile,
        SubscriptionDTF,
        SVAReport,
        BillingTransaction,
        BillingSubscription,
        ALLTypes = 100
    };

}
