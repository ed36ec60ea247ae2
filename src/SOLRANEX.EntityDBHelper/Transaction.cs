/*
 * One payment transaction as stored: amounts, card and receipt data, the terminal, merchant, host
 * and currency it went through, refund data, and links to fee, settlement, order and logging rows.
 * Many columns are nullable, so reads of Amount, Date, ResponseCode and similar values must allow
 * null. A few, such as TerminalId, TerminalTypeId, TxnTypeId, IsRefund and TotalAmountRefunded,
 * are always present. The constructor gives every collection navigation an empty set.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Transaction
    {
        public Transaction()
        {
            this.AggTransactionMDRs = new HashSet<AggTransactionMDR>();
            this.CommunicationLogs = new HashSet<CommunicationLog>();
            this.MomoPayAutoSettelmentTransactions = new HashSet<MomoPayAutoSettelmentTransaction>();
            this.MomoPayCallBackRequests = new HashSet<MomoPayCallBackRequest>();
            this.MomoPaySettelmentAfterDeliveries = new HashSet<MomoPaySettelmentAfterDelivery>();
            this.NPSSettlements = new HashSet<NPSSettlement>();
            this.NPSTransactionDetails = new HashSet<NPSTransactionDetail>();
            this.PointDetails = new HashSet<PointDetail>();
            // PointDetail, and PushPaymentOrder two lines below, each reach Transaction through
            // two relations, so each has a pair of collections kept apart.
            this.PointDetails1 = new HashSet<PointDetail>();
            this.PushPaymentOrders = new HashSet<PushPaymentOrder>();
            this.PushPaymentOrders1 = new HashSet<PushPaymentOrder>();
            this.QROrders = new HashSet<QROrder>();
            this.mVisaTransactions = new HashSet<mVisaTransaction>();
        }
    
        public long ID { get; set; }
        /// <summary>
        /// EncryptedTrach2 is held as a string; nothing in this class encrypts or decrypts it.
        /// </summary>
        public string EncryptedTrach2 { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public Nullable<short> CVV2 { get; set; }
        public Nullable<int> AcquirerId { get; set; }
        public string MerchantName { get; set; }
        public string Mobile { get; set; }
        public string CardNo { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Signature holds raw bytes and may be null.
        /// </summary>
        public byte[] Signature { get; set; }
        public string PosConditionCode { get; set; }
        public Nullable<int> BatchNo { get; set; }
        public Nullable<bool> IsOfflinePinValid { get; set; }
        public Nullable<bool> IsOnlinePinValid { get; set; }
        public string Iso { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public Nullable<int> ResponseCode { get; set; }
        public string AuthCode { get; set; }
        /// <summary>
        /// RRN is a nullable decimal rather than a string, so leading zeros are not kept in this
        /// field.
        /// </summary>
        public Nullable<decimal> RRN { get; set; }
        public Nullable<System.DateTime> HostDate { get; set; }
        /// <summary>
        /// TerminalId is a decimal that is always set, while TerminalNodeId is a nullable int, the
        /// type Terminal.NodeId uses.
        /// </summary>
        public decimal TerminalId { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        public Nullable<short> CurrencyId { get; set; }
        public Nullable<int> TransactionMethodId { get; set; }
        public Nullable<int> HostRefId { get; set; }
        /// <summary>
        /// MerchantRefId is an int and MerchantId a decimal; the class has two Merchant
        /// navigations, Merchant and Merchant1, one for each relation.
        /// </summary>
        public Nullable<decimal> MerchantId { get; set; }
        public string CardHolderName { get; set; }
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationLabel { get; set; }
        public Nullable<double> Lat { get; set; }
        public Nullable<double> Lng { get; set; }
        public Nullable<int> SettlementId { get; set; }
        public string STAN { get; set; }
        public string URN { get; set; }
        public string ExternalReceiptNo { get; set; }
        public string ReceiptToken { get; set; }
        /// <summary>
        /// Reported is a non-null int, so it is 0 on a new object until set.
        /// </summary>
        public int Reported { get; set; }
        public string InstallCampaign { get; set; }
        public Nullable<long> DCCTxnId { get; set; }
        public string ForeignCurrency { get; set; }
        /// <summary>
        /// ForeignAmount and ExchangeRate are strings, unlike Amount, so any arithmetic on them
        /// needs a parse first.
        /// </summary>
        public string ForeignAmount { get; set; }
        public string ExchangeRate { get; set; }
        public int TerminalTypeId { get; set; }
        /// <summary>
        /// Four columns carry refund data: IsRefunded, IsRefund, TotalAmountRefunded and
        /// OriginalTxnId; only OriginalTxnId may be null.
        /// </summary>
        public bool IsRefunded { get; set; }
        public Nullable<decimal> FeeAmount { get; set; }
        public Nullable<decimal> TipAmount { get; set; }
        public string OrderId { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceReference1 { get; set; }
        public string InvoiceReference2 { get; set; }
        public string InvoiceReference3 { get; set; }
        public string ExtraInformation { get; set; }
        public string TahweelSchemeName { get; set; }
        public Nullable<long> OriginalTxnId { get; set; }
        public decimal TotalAmountRefunded { get; set; }
        public int TxnTypeId { get; set; }
        public bool IsRefund { get; set; }
        public Nullable<int> AggregatorId { get; set; }
        /// <summary>
        /// IsCaptured is a nullable bool, so null is distinct from false.
        /// </summary>
        public Nullable<bool> IsCaptured { get; set; }
        public Nullable<long> MerchantBranchId { get; set; }
    
        public virtual ICollection<AggTransactionMDR> AggTransactionMDRs { get; set; }
        public virtual ICollection<CommunicationLog> CommunicationLogs { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual DCCTransaction DCCTransaction { get; set; }
        public virtual Host Host { get; set; }
        public virtual Merchant Merchant { get; set; }
        public virtual Merchant Merchant1 { get; set; }
        public virtual ICollection<MomoPayAutoSettelmentTransaction> MomoPayAutoSettelmentTransactions { get; set; }
        public virtual ICollection<MomoPayCallBackRequest> MomoPayCallBackRequests { get; set; }
        public virtual ICollection<MomoPaySettelmentAfterDelivery> MomoPaySettelmentAfterDeliveries { get; set; }
        public virtual ICollection<NPSSettlement> NPSSettlements { get; set; }
        public virtual ICollection<NPSTransactionDetail> NPSTransactionDetails { get; set; }
        public virtual ICollection<PointDetail> PointDetails { get; set; }
        public virtual ICollection<PointDetail> PointDetails1 { get; set; }
        public virtual ICollection<PushPaymentOrder> PushPaymentOrders { get; set; }
        public virtual ICollection<PushPaymentOrder> PushPaymentOrders1 { get; set; }
        public virtual ICollection<QROrder> QROrders { get; set; }
        public virtual ICollection<mVisaTransaction> mVisaTransactions { get; set; }
    }
}
