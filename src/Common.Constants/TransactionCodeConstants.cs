/*
 * Integer codes 1 to 18 in an unbroken run. Sale to VoidRefund and the two Deposit codes have the
 * same numbers in TransactionTypeLookUpIds, but other shared names do not.
 */
namespace Common.Constants
{
    /// <summary>
    /// Codes of the transaction kinds that balances and settlement post.
    /// </summary>
    public static class TransactionCodeConstants
    {
        public const int Sale = 1;
        public const int Refund = 2;
        public const int VoidSale = 3;
        public const int VoidRefund = 4;
        public const int MeezaCashOut = 5;
        public const int MeezaCashIn = 6;
        public const int MeezaSendNonIssueAdd = 7;
        public const int MeezaLoadNonIssueAdc = 8;
        public const int DepositSend = 9;
        public const int DepositReceive = 10;
        public const int MeezaRefundIssuerAdc = 11;
        public const int MeezaRefundNonIssuerAdc = 12;
        /// <summary>
        /// This is 13 here, while TransactionTypeLookUpIds.M2MRefundReceive is 14.
        /// </summary>
        public const int M2MRefundreceive = 13;
        public const int MeezaAuthorization = 14;
        public const int MeezaCompletion = 15;
        public const int BenefitSale = 16;
        /// <summary>
        /// mVisaP2M is 17 here and 15 in TransactionTypeLookUpIds, so a value from one set cannot
        /// be used as a value of the other.
        /// </summary>
        public const int mVisaP2M = 17;
        public const int mVisaP2MRefund = 18;
    }
}
