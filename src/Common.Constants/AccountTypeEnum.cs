namespace Common.Constants
{
    /// <summary>The kind of a merchant's settlement bank account (MerchantSettlement.SettlementAccountType) a self-registered merchant gets.</summary>
    public enum AccountTypeEnum
    {
        Savings = 1
    }
}
