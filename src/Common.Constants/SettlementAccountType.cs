namespace Common.Constants
{
    /// <summary>Where a merchant is settled (MerchantSettlement.SettlementAccountType).</summary>
    public enum SettlementAccountType
    {
        IBAN = 1,
        BankCode = 2,
        BankWallet = 3,
        SVAAccount = 4
    }
}
