namespace Common.Constants
{
    /// <summary>
    /// Kinds of request that the approval pipeline holds for a checker. SaveApprovalPipeline reads the kinds that
    /// FetchApprovalPipeline and the makers' operations write as Merchant, User and Transaction under the names Register,
    /// UserRegister and SaveTransaction: one value each.
    /// </summary>
    public enum PipelineOperations
    {
        Merchant = 1,
        User = 2,
        UserRegister = User,
        Register = Merchant,
        MerchantOperationsOnly = 5,
        Transaction = 6,
        SaveTransaction = Transaction,
        BulkUploadPayment = 8
    }
}
