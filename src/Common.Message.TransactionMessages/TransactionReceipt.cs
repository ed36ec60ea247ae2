/*
 * Flat record of one transaction for a receipt, with no serialization attributes: merchant and
 * terminal identity, card and authorisation fields, amounts, currency, and logo and signature
 * images held as raw byte arrays.
 */
using System;

namespace Common.Message.TransactionMessages
{
    public class TransactionReceipt
    {
        public long Id { get; set; }
        public string MerchantId { get; set; }
        public int MerchantRefId { get; set; }
        public string MerchantName { get; set; }
        public int? AggregatorId { get; set; }
        public long BankId { get; set; }
        /// <summary>
        /// MonoLogo and Signature hold raw bytes with no format field beside them, so the consumer
        /// must already know how to read them.
        /// </summary>
        public byte[] MonoLogo { get; set; }
        public string TransactionMethod { get; set; }
        public string MerchantAddress { get; set; }
        public string MerchantCity { get; set; }
        public string BatchNo { get; set; }
        public string ReceiptNo { get; set; }
        public int TerminalNodeId { get; set; }
        public string TransactionType { get; set; }
        public int? ResponseCode { get; set; }
        public string STAN { get; set; }
        public string CardNo { get; set; }
        /// <summary>
        /// Amount is non-nullable, while FeeAmount and TipAmount are nullable, so an absent fee or
        /// tip stays null rather than 0.
        /// </summary>
        public decimal Amount { get; set; }
        public string AuthCode { get; set; }
        public string RRN { get; set; }
        public DateTime Date { get; set; }
        public string CardHolderName { get; set; }
        /// <summary>
        /// TerminalId is a decimal, separate from the int TerminalNodeId and the TerminalName
        /// string.
        /// </summary>
        public decimal TerminalId { get; set; }
        public int TxnTypeId { get; set; }
        public int CurrencyId { get; set; }
        public string Currency { get; set; }
        public bool? IsOnlinePinValid { get; set; }
        public bool? IsOfflinePinValid { get; set; }
        public long? MerchantBranchId { get; set; }
        public string InstallCampaign { get; set; }
        /// <summary>
        /// The foreign amount and exchange rate are strings, so they must be parsed before any
        /// arithmetic.
        /// </summary>
        public string ForeignCurrency { get; set; }
        public string ForeignAmount { get; set; }
        public string ExchangeRate { get; set; }
        public byte[] Signature { get; set; }
        public decimal? FeeAmount { get; set; }
        public decimal? TipAmount { get; set; }
        public string TerminalName { get; set; }
        public string ExtraInformation { get; set; }
        public bool HasToken { get; set; }
        public int HostRefID { get; set; }
        public int TransactionChannel { get; set; }
        public string MerchRefTxn { get; set; }
        public string ReceiptToken { get; set; }
    }
}
