/*
 * Members have no explicit values, so they are numbered from 0 in declaration order: System is 0
 * and BankMerchantsAdministrator is 36.
 */
namespace Common.Constants
{
    /// <summary>
    /// Types of the users (UserProfile.UserType, by name), which are also their roles.
    /// </summary>
    public enum SystemUserType
    {
        /// <summary>
        /// The type is stored by name, so renaming a member breaks rows that are already stored.
        /// Inserting a member shifts the numbers of every member after it.
        /// </summary>
        System,
        SystemAdmin,
        AdminUser,
        DBA,
        ItSupport,
        APIUser,
        AccountAdmin,
        Approver,
        BankAccountAdmin,
        BankAdminUser,
        BankAggregatorApprover,
        BankApproverUser,
        BankIssuerUser,
        BankMakerUser,
        BankUser,
        BankViewerUser,
        BankOperator,
        ServiceProviderAccountAdmin,
        ServiceProviderBankAdmin,
        AggregatorAccountAdmin,
        AggregatorMerchantAdmin,
        Merchant,
        MerchantAdmin,
        MerchantUser,
        MerchantUserFinancial,
        MerchantUserPortal,
        MerchantUserInvoicePortral,
        MerchantUserInvoice,
        MerchantBranchUser,
        BranchUser,
        SubMerchantUser,
        Terminal,
        POSUser,
        Cashier,
        CashierUser,
        VirtualIdentificationUser,
        BankMerchantsAdministrator
    }
}
