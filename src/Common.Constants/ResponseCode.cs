namespace Common.Constants
{
    /// <summary>Transaction response codes (TransactionResponseCodes.Code).</summary>
    public enum ResponseCode
    {
        APPROVAL = 0
    }
}
