namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class MomoPayRefundTransactionsConstants
    {
        public const string ActionName = "Index";
        public const string ControllerName = "MomoPayRefundTransactions";
    }
}
