/*
 * Holds one payment transaction row: amount and currency, card and cardholder details, terminal
 * and merchant ids, host response data, location, invoice references, and refund, tip and fee
 * fields. Most columns are nullable, so a field that was never filled reads as null rather than
 * zero. ID, TerminalId, Reported, TerminalTypeId, TxnTypeId, TotalAmountRefunded, IsRefunded and
 * IsRefund are not nullable and start at zero or false. Shallowcopy gives a field-by-field copy,
 * so a caller can change the copy's fields without touching the original.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class Transaction
    {
        public Transaction() { }

        /// <summary>
        /// ID is a non-nullable long, so a new instance reads 0 until an id is set.
        /// </summary>
        public virtual long ID { get; set; }
        public virtual String EncryptedTrach2 { get; set; }
        public virtual Nullable<DateTime> Date { get; set; }
        public virtual Nullable<decimal> Amount { get; set; }
        public virtual Nullable<short> CVV2 { get; set; }
        public virtual Nullable<int> AcquirerId { get; set; }
        public virtual String MerchantName { get; set; }
        public virtual string Mobile { get; set; }
        public virtual string CardNo { get; set; }
        public virtual string Email { get; set; }
        /// <summary>
        /// Shallowcopy shares this same byte array between the copy and the original, so writing
        /// into its bytes changes both.
        /// </summary>
        public virtual byte[] Signature { get; set; }
        public virtual string PosConditionCode { get; set; }
        public virtual Nullable<int> BatchNo { get; set; }
        public virtual Nullable<bool> IsOfflinePinValid { get; set; }
        public virtual Nullable<bool> IsOnlinePinValid { get; set; }
        public virtual string Iso { get; set; }
        public virtual Nullable<int> MerchantRefId { get; set; }
        public virtual Nullable<int> ResponseCode { get; set; }
        public virtual string AuthCode { get; set; }
        /// <summary>
        /// RRN is held as a decimal rather than a string, so any leading zeros of the reference are
        /// lost.
        /// </summary>
        public virtual Nullable<decimal> RRN { get; set; }
        public virtual Nullable<DateTime> HostDate { get; set; }
        /// <summary>
        /// TerminalId is a required decimal, while TerminalNodeId below is a nullable int.
        /// </summary>
        public virtual decimal TerminalId { get; set; }
        public virtual Nullable<int> TerminalNodeId { get; set; }
        public virtual Nullable<short> CurrencyId { get; set; }
        public virtual Nullable<int> TransactionMethodId { get; set; }
        public virtual Nullable<int> HostRefId { get; set; }
        public virtual Nullable<decimal> MerchantId { get; set; }
        public virtual string CardHolderName { get; set; }
        public virtual string ApplicationId { get; set; }
        public virtual string ApplicationName { get; set; }
        public virtual string ApplicationLabel { get; set; }
        /// <summary>
        /// Lat and Lng are separate nullable doubles, so either one can be null without the other.
        /// </summary>
        public virtual double? Lat { get; set; }
        public virtual double? Lng { get; set; }
        public virtual int? SettlementId { get; set; }
        public virtual string STAN { get; set; }
        public virtual string URN { get; set; }
        public virtual String ExternalReceiptNo { get; set; }
        public virtual String ReceiptToken { get; set; }
        public virtual int Reported { get; set; }
        public virtual String InstallCampaign { get; set; }
        public virtual Nullable<long> DCCTxnId { get; set; }
        /// <summary>
        /// ForeignAmount and ExchangeRate are strings, not numbers, so they must be parsed before
        /// any arithmetic.
        /// </summary>
        public virtual String ForeignCurrency { get; set; }
        public virtual String ForeignAmount { get; set; }
        public virtual String ExchangeRate { get; set; }
        public virtual int TerminalTypeId { get; set; }
        public virtual bool IsRefunded { get; set; }
        public virtual Nullable<decimal> FeeAmount { get; set; }
        public virtual Nullable<decimal> TipAmount { get; set; }
        public virtual string OrderId { get; set; }
        public virtual string InvoiceNumber { get; set; }
        public virtual string InvoiceReference1 { get; set; }
        public virtual string InvoiceReference2 { get; set; }
        public virtual string InvoiceReference3 { get; set; }
        public virtual string ExtraInformation { get; set; }
        public virtual string TahweelSchemeName { get; set; }
        /// <summary>
        /// OriginalTxnId has the same long type as ID and is the only nullable field in the refund
        /// group. IsRefunded, TotalAmountRefunded and IsRefund are required.
        /// </summary>
        public virtual long? OriginalTxnId { get; set; }
        public virtual decimal TotalAmountRefunded { get; set; }
        public virtual int TxnTypeId { get; set; }
        public virtual bool IsRefund { get; set; }
        public virtual Nullable<int> AggregatorId { get; set; }
        public virtual Nullable<bool> IsCaptured { get; set; }
        public virtual Nullable<long> MerchantBranchId { get; set; }

        /// <summary>
        /// MemberwiseClone copies each field's value. Value-type and string fields then stand
        /// alone, but the Signature array is shared. The result is typed as object, so callers must
        /// cast it to Transaction.
        /// </summary>
        public object Shallowcopy() { return this.MemberwiseClone(); }
    }
}
