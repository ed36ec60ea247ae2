/*
 * Filter set for the main transaction search, extending SearchRequestBase with card, merchant,
 * terminal, settlement, amount, date, reference, invoice and bank criteria. Most criteria are
 * nullable or strings, so they can be left unset. The plain int, Int64 and bool members cannot be
 * left unset and default to 0 or false.
 */
using Common.DbPropertyLayer;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTransactionReq : SearchRequestBase
    {
        [DataMember]
        public string CardNumber { get; set; }


        [DataMember]
        public Nullable<Int32> BatchNumber { get; set; }

        [DataMember]
        public Nullable<Int32> MerchantRefID { get; set; }

        [DataMember]
        public Nullable<Int64> MerchantBranchId { get; set; }

        [DataMember]
        public Nullable<Int32> HostRefID { get; set; }

        [DataMember]
        public Nullable<decimal> TerminalID { get; set; }

        [DataMember]
        public Nullable<decimal> SettlmentID { get; set; }

        /// <summary>
        /// minAmount, maxAmount, startDate and endDate keep their lower-case names, which become
        /// their serialized member names as written.
        /// </summary>
        [DataMember]
        public Nullable<decimal> minAmount { get; set; }

        [DataMember]
        public Nullable<decimal> maxAmount { get; set; }

        [DataMember]
        public Nullable<DateTime> startDate { get; set; }

        [DataMember]
        public Nullable<DateTime> endDate { get; set; }

        [DataMember]
        public string MerchantName { get; set; }

        [DataMember]
        public string STAN{ get; set; }


        [DataMember]
        public string URN { get; set; }

        [DataMember]
        public string ExternalReceiptNumber { get; set; }

        /// <summary>
        /// PagesCount, TransactionTypeId, MessageTypeIdOther and MessageTypeId are plain ints, so a
        /// request that never sets them sends 0.
        /// </summary>
        [DataMember]
        public int PagesCount { get; set; }

        [DataMember]
        public int TransactionTypeId { get; set; }
        [DataMember]
        public int MessageTypeIdOther { get; set; }

        [DataMember]
        public int MessageTypeId { get; set; }


        [DataMember]
        public Nullable<Int32> ResponseCode { get; set; }

        [DataMember]
        public Nullable<Int64> BankId { get; set; }
        /// <summary>
        /// The attribute applies across the blank line, and the same holds for TipfeesAdded,
        /// OrderId, InvoiceNumber and InvoiceReference, so all of them are serialized.
        /// </summary>
        [DataMember]

        public Int64 TransId { get; set; }

        [DataMember]

        public Nullable<Int32> TipfeesAdded { get; set; }

        [DataMember]

        public string OrderId { get; set; }

        [DataMember]

        public string InvoiceNumber { get; set; }

        [DataMember]

        public string InvoiceReference { get; set; }

        /// <summary>
        /// BinOnus and BinOffus are separate nullable flags, so each can be true, false or null on
        /// its own.
        /// </summary>
        [DataMember]
        public Nullable<bool> BinOnus { get; set; }

        [DataMember]
        public Nullable<bool> BinOffus { get; set; }

        [DataMember]
        public string NetworkReferenceNumber { get; set; }

        [DataMember]
        public string Mobile { get; set; }
       
        [DataMember]
        public Nullable<Int32> UserIdCanReund { get; set; }

        [DataMember]
        public Nullable<Int32> TerminalTypeID { get; set; }

        [DataMember]
        public Nullable<Int32> AggregatorId { get; set; }

        /// <summary>
        /// HideCapturedAuthorize is a plain bool and defaults to false when not set.
        /// </summary>
        [DataMember]
        public bool HideCapturedAuthorize { get; set; }

        [DataMember]
        public string BillNumber { get; set; }

        /// <summary>
        /// BulkBatchID is a nullable Int64, unlike the Int32 BatchNumber near the top.
        /// </summary>
        [DataMember]
        public Nullable<Int64> BulkBatchID { get; set; }

        [DataMember]
        public Nullable<Int32> TotalCountParam { get; set; }

        [DataMember]
        public Nullable<Int32> ParentId { get; set; }

        [DataMember]
        public Nullable<Int32> SelectedMerchantRefId { get; set; }

        [DataMember]
        public string MerchantAcquirerId { get; set; }
    }
}
