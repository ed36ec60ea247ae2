namespace Common.Constants
{
    /// <summary>The transaction a bank's SMS template is fetched for (FetchBankReq.TransactionType): a purchase, else a void.</summary>
    public enum TransactionTypeEnum
    {
        Purchase,
        Void
    }
}
