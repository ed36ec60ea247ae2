namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class TransactionModuleConstants
    {
        public const string BulkDisputeTransactionActionName = "BulkDisputeTransaction";
        public const string DisputeTransactionActionName = "DisputeTransaction";
        public const string TransactionsControllerName = "Transactions";
    }
}
