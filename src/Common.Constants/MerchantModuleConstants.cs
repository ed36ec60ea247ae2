/*
 * Keeps menu strings whose suffix gives their role: ActionName and ControllerName values are
 * single words with no spaces, and MenuTitle values are mostly the same words split by spaces.
 * Where an item has both an action and a controller name, the two hold the same string, so
 * renaming one means changing both constants to keep them alike. Some items have only a title, and
 * some have an action and a title but no controller.
 */
namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class MerchantModuleConstants
    {
        public const string AggregatorAMSTransactionsActionName = "AggregatorAMSTransactions";
        public const string AggregatorAMSTransactionsControllerName = "AggregatorAMSTransactions";
        /// <summary>
        /// A title only; no action or controller constant goes with it.
        /// </summary>
        public const string AggregatorSettlementReportMenuTitle = "Aggregator Settlement Report";
        public const string ApprovalPipelineActionName = "ApprovalPipeline";
        public const string ApprovalPipelineControllerName = "ApprovalPipeline";
        public const string ApprovalPipelineMenuTitle = "Approval Pipeline";
        /// <summary>
        /// This class gives no controller name for this action, as with MerchantAccountSummary,
        /// MerchantValueAdded and SendR2P.
        /// </summary>
        public const string BulkR2PMasterSearchActionName = "BulkR2PMasterSearch";
        public const string BulkR2PMasterSearchMenuTitle = "Bulk R2PMaster Search";
        /// <summary>
        /// A title only, like TerminalMainMenuTitle.
        /// </summary>
        public const string InventoryTerminalManagementMenuTitle = "Inventory Terminal Management";
        public const string MerchantAccountSummaryActionName = "MerchantAccountSummary";
        public const string MerchantAccountSummaryMenuTitle = "Merchant Account Summary";
        /// <summary>
        /// Just "Merchant", so it does not match the words of MerchantManagementMenuTitle.
        /// </summary>
        public const string MerchantControllerName = "Merchant";
        public const string MerchantManagementMenuTitle = "Merchant Management";
        /// <summary>
        /// A user-facing sentence rather than a menu value, although it sits in this class.
        /// </summary>
        public const string MerchantTerminalsInActive = "All the terminals of the merchant are inactive.";
        public const string MerchantValueAddedActionName = "MerchantValueAdded";
        public const string MerchantValueAddedMenuTitle = "Merchant Value Added";
        public const string SendR2PActionName = "SendR2P";
        public const string SendR2PMenuTitle = "Send R2P";
        public const string SubBranchManagementActionName = "SubBranchManagement";
        public const string SubBranchManagementControllerName = "SubBranchManagement";
        public const string SubBranchManagementMenuTitle = "Sub Branch Management";
        public const string SubInventoryManagementActionName = "SubInventoryManagement";
        public const string SubInventoryManagementControllerName = "SubInventoryManagement";
        public const string SubInventoryManagementMenuTitle = "Sub Inventory Management";
        public const string SubMerchantManagementActionName = "SubMerchantManagement";
        public const string SubMerchantManagementControllerName = "SubMerchantManagement";
        public const string SubMerchantManagementMenuTitle = "Sub Merchant Management";
        public const string SubPaperRollManagementActionName = "SubPaperRollManagement";
        public const string SubPaperRollManagementControllerName = "SubPaperRollManagement";
        public const string SubPaperRollManagementMenuTitle = "Sub Paper Roll Management";
        public const string SubSimCardManagementActionName = "SubSimCardManagement";
        public const string SubSimCardManagementControllerName = "SubSimCardManagement";
        public const string SubSimCardManagementMenuTitle = "Sub Sim Card Management";
        public const string SubTerminalManagementActionName = "SubTerminalManagement";
        public const string SubTerminalManagementControllerName = "SubTerminalManagement";
        public const string SubTerminalManagementMenuTitle = "Sub Terminal Management";
        public const string SubTerminalTemplateManagementActionName = "SubTerminalTemplateManagement";
        public const string SubTerminalTemplateManagementControllerName = "SubTerminalTemplateManagement";
        public const string SubTerminalTemplateManagementMenuTitle = "Sub Terminal Template Management";
        /// <summary>
        /// The action name ends in "Menu", while TerminalListMenuTitle is just "Terminal List", so
        /// here the title is not a split of the action name.
        /// </summary>
        public const string TerminalListMenuActionName = "TerminalListMenu";
        public const string TerminalListMenuTitle = "Terminal List";
        public const string TerminalMainMenuTitle = "Terminal Main";
        public const string UserManagementActionName = "UserManagement";
        public const string UserManagementControllerName = "UserManagement";
        public const string UserManagementMenuTitle = "User Management";
    }
}
