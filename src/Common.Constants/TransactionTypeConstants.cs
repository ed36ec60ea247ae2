/*
 * Each constant holds the text of one transaction type. Because the values are plain text, any
 * code that matches a type by string needs the exact spelling, spacing and case. Several
 * near-duplicates below hold strings that are not equal.
 */
namespace Common.Constants
{
    /// <summary>
    /// Display names of the transaction types.
    /// </summary>
    public static class TransactionTypeConstants
    {
        public const string Sale = "Sale";
        public const string SaleWithInstallments = "Sale With Installments";
        public const string VoidSale = "Void Sale";
        public const string Refund = "Refund";
        public const string VoidRefund = "Void Refund";
        public const string SalePoint = "Sale Point";
        public const string VoidPoint = "Void Point";
        public const string Reversal = "Reversal";
        /// <summary>
        /// Receive(P) and Receive(M) differ only in the letter inside the parentheses, and no space
        /// comes before the opening parenthesis.
        /// </summary>
        public const string MeezaDigitalReceiveP = "Meeza Digital Receive(P)";
        public const string MeezaDigitalSend = "Meeza Digital Send";
        public const string MeezaDigitalReceiveM = "Meeza Digital Receive(M)";
        public const string DepositSend = "Deposit Send";
        public const string DepositReceive = "Deposit Receive";
        public const string MeezaDigitalRefund = "Meeza Digital Refund";
        public const string M2MRefundReceive = "M2M Refund Receive";
        public const string mVisaP2M = "mVisa P2M";
        public const string mVisaP2MRefund = "mVisa P2M Refund";
        /// <summary>
        /// In TransactionTypeLookUpIds these two are named ManWithdrawal and AutoWithdrawal.
        /// </summary>
        public const string ManualWithdrawal = "Manual Withdrawal";
        public const string AutomaticWithdrawal = "Automatic Withdrawal";
        public const string Cash = "Cash";
        public const string MeezaAuthorization = "Meeza Authorization";
        public const string MeezaCompletion = "Meeza Completion";
        public const string mVisaP2MReversal = "mVisa P2M Reversal";
        /// <summary>
        /// SaleeCommerce holds "Sale eCommerce", while SaleECommerce holds "Sale E-Commerce". The
        /// strings are not equal, so use the one whose spelling the data carries.
        /// </summary>
        public const string SaleeCommerce = "Sale eCommerce";
        public const string RefundeCommerce = "Refund eCommerce";
        /// <summary>
        /// OfflineRefundeCommerce holds "Offline Refund eCommerce", while RefundOfflineECommerce
        /// holds "Offline Refund E-Commerce". The casing of "e" and the hyphen differ.
        /// </summary>
        public const string OfflineRefundeCommerce = "Offline Refund eCommerce";
        public const string AuthorizeSale = "Authorize Sale";
        public const string CaptureSale = "Capture Sale";
        public const string AuthorizeCapture = "Authorize Capture";
        public const string ATMCashOut = "ATM Cash Out";
        public const string DisputeCredit = "Dispute Credit";
        public const string DisputeDebit = "Dispute Debit";
        public const string ATMCashIn = "ATM Cash In";
        public const string ATMCashOutReversal = "ATM Cash Out Reversal";
        public const string AggregatorCommission = "Aggregator Commission";
        public const string BenefitSale = "Benefit Sale";
        public const string SaleECommerce = "Sale E-Commerce";
        public const string RefundOfflineECommerce = "Offline Refund E-Commerce";
        public const string RefundECommerce = "Refund E-Commerce";
        /// <summary>
        /// "Cash Out" and "Cash In" are separate strings from "ATM Cash Out" and "ATM Cash In", so
        /// neither pair matches the other.
        /// </summary>
        public const string CashOut = "Cash Out";
        public const string CashIn = "Cash In";
        /// <summary>
        /// "Meeza Digital Refund(M)" and "Meeza Digital Refund" are two different strings.
        /// </summary>
        public const string MeezaDigitalRefundM = "Meeza Digital Refund(M)";
        public const string VoidAuthorize = "Void Authorize";
        public const string CashCollection = "Cash Collection";
        public const string SaleMOTO = "Sale MOTO";
    }
}
