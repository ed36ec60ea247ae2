/*
 * Request that starts a merchant transfer, for QR or POS, through PWMS. Beyond payer, MID, TID,
 * order and amount, it carries the fee and conversion figures, which are often the ones
 * TerminalFeesInqRes returns, and the merchant data needed for a QR payload. It also holds
 * optional consumer fields, each with a Prompt flag, plus tip and convenience-fee settings. The
 * TxnId in the reply is later passed to ConfirmMerchantTransferReq.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class StartMerchantTransferReq : PWMSIntegrationRequestBase
    {
        public string From { get; set; }
        public string MID { get; set; }
        /// <summary>
        /// A string here, while the confirm and fee-inquiry requests hold TID as a decimal and the
        /// unregister request holds it as a long.
        /// </summary>
        public string TID { get; set; }
        public string OrderId { get; set; }
        public string BillNumber { get; set; }
        public decimal Amount { get; set; }
        public bool IsQR { get; set; }
        public bool IsPos { get; set; }
        public string PIN { get; set; }
        /// <summary>
        /// These three match the decimals TerminalFeesInqRes returns, so the fee inquiry's values
        /// can be copied across as they are.
        /// </summary>
        public decimal FeesAmount { get; set; }
        public decimal ExchangeFeesAmount { get; set; }
        public decimal ConvertedAmount { get; set; }
        public string MerchantName { get; set; }
        public string MerchantCategoryCode { get; set; }
        public string MerchantCity { get; set; }
        public string CountryCode { get; set; }
        public string ConsumerMobileNumber { get; set; }
        public string StoreLabel { get; set; }
        public string LoyaltyNumber { get; set; }
        public string CustomerLabel { get; set; }
        public string PurposeOfTransaction { get; set; }
        /// <summary>
        /// Tip and the Prompt flags are plain bools, so any the caller leaves unset are sent as
        /// false.
        /// </summary>
        public bool Tip { get; set; }
        public bool PromptConsumerMobileNumber { get; set; }
        public bool PromptStoreLabel { get; set; }
        public bool PromptLoyaltyNumber { get; set; }
        public bool PromptCustomerLabel { get; set; }
        public bool PromptPurposeOfTransaction { get; set; }
        public bool PromptBillNumber { get; set; }
        public string mVisaAccountId { get; set; }
        /// <summary>
        /// Fixed and percentage convenience fees are separate decimals, and both default to 0.
        /// </summary>
        public decimal ConvenienceFeeFixed { get; set; }
        public decimal ConvenienceFeePercentage { get; set; }
        public int MaxNumberOfPayment { get; set; }
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Nullable, so a validity period is sent only when the caller gives one.
        /// </summary>
        public long? TransactionValidity { get; set; } 
    }
}
