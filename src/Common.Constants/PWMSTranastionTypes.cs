namespace Common.Constants
{
    /// <summary>
    /// The wallet transaction types as the PWMS wallet host names them; each value is the transaction type id of the
    /// same transaction here (SOLRANEX.Utilities.TransactionTypeLookup).
    /// </summary>
    public enum PWMSTranastionTypes
    {
        P2M = 6,
        M2MSend = 7,
        M2MReceive = 8,
        DepositSend = 9,
        DepositReceive = 10,
        P2MRefund = 12,
        M2MRefundSend = 13,
        M2MRefundReceive = 14
    }
}
