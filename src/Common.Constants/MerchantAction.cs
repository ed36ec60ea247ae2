namespace Common.Constants
{
    /// <summary>What was done to a merchant (Merchant.ActionType).</summary>
    public enum MerchantAction
    {
        Register = 1,
        Modify = 2,
        Delete = 3
    }
}
