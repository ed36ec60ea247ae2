namespace Common.Constants
{
    /// <summary>
    /// Whether a transaction keeps to its merchant's limits, and which limit it passes; the shadow balance procedure
    /// answers 7 and 8.
    /// </summary>
    public enum TransactionLimitStatus
    {
        Valid = 0,
        BelowMinimumAmount = 1,
        ExceedsTransactionLimit = 2,
        ExceedsDailyCount = 3,
        ExceedsDailyLimit = 4,
        ExceedsMonthlyLimit = 5,
        OutsideOperationHours = 6,
        ExceedsBalanceLimit = 7,
        InsufficientBalance = 8
    }
}
