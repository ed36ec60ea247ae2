/*
 * Keeps each message as a fixed English sentence that is shown as it stands.
 * InvalidMerchanyInterval alone has format slots, so it alone must go through string.Format with
 * two arguments. Const values are copied into callers when they compile, so a changed text reaches
 * them only after a rebuild.
 */
namespace Common.Constants
{
    /// <summary>
    /// Messages of the business rules that operations and DBHelpers refuse a request with.
    /// </summary>
    public static class BusinessExceptionConstants
    {
        public const string InvalidRequest = "Invalid request.";
        public const string SetUserNameAndPassword = "Please enter the user name and the password.";
        public const string AppVersionNotExist = "The application version does not exist.";
        public const string SeletedTerminalsCount = "Please select at least one terminal.";
        public const string DeleteObjectError = "The record cannot be deleted because other records use it.";
        /// <summary>
        /// Slot {0} takes the first merchant id and {1} the second. For example, string.Format with
        /// 100 and 200 gives "Invalid merchant id interval: from 100 to 200." Shown without
        /// formatting, it keeps the braces as written.
        /// </summary>
        public const string InvalidMerchanyInterval = "Invalid merchant id interval: from {0} to {1}.";
        public const string TerminalRelatedToOneMerchant = "The terminal is already assigned to another merchant.";
        /// <summary>
        /// Worded for aggregators, while the next message covers any merchant that has sub
        /// merchants.
        /// </summary>
        public const string SubMerchantRelatedToAggregatorMerchantDelete = "The aggregator merchant has sub merchants and cannot be deleted.";
        public const string SubMerchantRelatedToMerchantDelete = "The merchant has sub merchants and cannot be deleted.";
        public const string MerchantHasBalanceShouldBeWithdrawalFirst = "The merchant has a balance that should be withdrawn first.";
        public const string SubMerchantRelatedToAggregatorMerchantChangeIsAggregator = "The aggregator merchant has sub merchants; it cannot stop being an aggregator.";
        public const string RelatedDigitalQRTerminalEnablemVisa = "A digital QR terminal of the merchant has mVisa enabled.";
        public const string InvalidChangeIsSetmVisaBinRange = "The mVisa BIN range cannot be changed.";
        public const string UpdateMerchantAtTahweelError = "The merchant's Meeza Digital account is not registered; it cannot be updated.";
        public const string IsTokenizedTerminalError = "A tokenized merchant needs a terminal.";
        public const string TokenizationResponseError = "The tokenization host did not create the merchant.";
    }
}
