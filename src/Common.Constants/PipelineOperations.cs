namespace Common.Constants
{
    /// <summary>
    /// Kinds of request that the approval pipeline holds for a checker.
    /// </summary>
    public enum PipelineOperations
    {
        Merchant = 1,
        User = 2,
        UserRegister = 3,
        Register = 4,
        MerchantOperationsOnly = 5,
        Transaction = 6,
        SaveTransaction = 7,
        BulkUploadPayment = 8
    }
}
