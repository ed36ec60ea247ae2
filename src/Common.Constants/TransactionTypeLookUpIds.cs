/*
 * Integer ids from 1 to 40, with no constant for 5, 6, 12 or 30. After 40 they jump to 998 to
 * 1001.
 */
namespace Common.Constants
{
    /// <summary>
    /// Ids of the transaction types offered in searches; they follow SOLRANEX.Utilities.TransactionTypeLookup.
    /// </summary>
    public static class TransactionTypeLookUpIds
    {
        public const int Sale = 1;
        public const int Refund = 2;
        public const int VoidSale = 3;
        public const int VoidRefund = 4;
        public const int MeezaDigitalSend = 7;
        public const int MeezaDigitalReceiveM = 8;
        public const int DepositSend = 9;
        public const int DepositReceive = 10;
        public const int Reversal = 11;
        public const int MeezaDigitalRefundM = 13;
        public const int M2MRefundReceive = 14;
        /// <summary>
        /// mVisaP2M is 15 here but 17 in TransactionCodeConstants, so an id from this set is not a
        /// code of that one.
        /// </summary>
        public const int mVisaP2M = 15;
        public const int mVisaP2MRefund = 16;
        /// <summary>
        /// 17 here is MeezaDP, the same number that TransactionCodeConstants gives to mVisaP2M.
        /// </summary>
        public const int MeezaDP = 17;
        public const int MeezaDigitalRefund = 18;
        public const int OfflineRefundeCommerce = 19;
        public const int Cash = 20;
        public const int SaleeCommerce = 21;
        public const int RefundeCommerce = 22;
        public const int AuthorizeSale = 23;
        public const int CaptureSale = 24;
        public const int VoidAuthorize = 25;
        public const int AuthorizeCapture = 26;
        public const int ATMCashOut = 27;
        public const int ATMCashIn = 28;
        public const int ATMCashOutReversal = 29;
        public const int DisputeDebit = 31;
        public const int DisputeCredit = 32;
        public const int MeezaAuthorization = 33;
        public const int MeezaCompletion = 34;
        public const int SaleWithInstallments = 35;
        public const int CashCollection = 36;
        public const int SalePoint = 37;
        public const int VoidPoint = 38;
        public const int mVisaP2MReversal = 39;
        public const int BenefitSale = 40;
        /// <summary>
        /// The ids jump from 40 to 998, so a range check such as id &lt;= 40 leaves out these four.
        /// </summary>
        public const int AggregatorCommission = 998;
        public const int AutoWithdrawal = 999;
        public const int ManWithdrawal = 1000;
        public const int SaleMOTO = 1001;
    }
}
