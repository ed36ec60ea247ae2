namespace Common.Constants
{
    /// <summary>
    /// What happened to a merchant on the day of a fraud report (MerchantFraudReport.ActionType).
    /// </summary>
    public enum MerchantAction
    {
        Register = 1,
        Modify = 2,
        Delete = 3
    }
}
