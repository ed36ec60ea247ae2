namespace SOLRANEX.Security
{
    /// <summary>
    /// Names of the request fields that a secure hash covers.
    /// </summary>
    public enum SecureHashKeys
    {
        ChannelId,
        ChannelID,
        CHANNELID,
        MID,
        MerchantId,
        Name,
        Amount,
        Mobile,
        MobileNumber,
        MOBILENUMBER,
        IdNo,
        TxnId,
        OriginalTransactionId,
        IsMaintenanceMode,
        IsSettlementMode,
        DateTimeLocalRequest
    }
}
