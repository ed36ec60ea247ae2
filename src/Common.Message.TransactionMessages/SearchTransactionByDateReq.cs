/*
 * Carries the filter set for a transaction search: card, batch, merchant, branch, host, terminal,
 * settlement, amount range, dates, references, types, bank, flags and a DataTable of type ids.
 * Nullable filters stay null when unset. Non-nullable ones such as PagesCount, TransactionTypeId,
 * MessageTypeId, MessageTypeIdOther and TransId arrive as 0 instead, so a zero there can mean
 * either unset or a real value.
 */
using System;

using System.Runtime.Serialization;

using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTransactionByDateReq : SearchRequestBase
    {
        [DataMember]
        public string CardNumber { get; set; }

        [DataMember]
        public int? BatchNumber { get; set; }

        [DataMember]
        public int? MerchantRefID { get; set; }

        [DataMember]
        public long? MerchantBranchId { get; set; }

        [DataMember]
        public int? HostRefID { get; set; }

        /// <summary>
        /// TerminalID and SettlmentID are decimal?, so identifiers with leading zeros or letters
        /// can't be expressed in them.
        /// </summary>
        [DataMember]
        public decimal? TerminalID { get; set; }

        [DataMember]
        public decimal? SettlmentID { get; set; }

        /// <summary>
        /// The lowercase names are the serialized names, so renaming these properties changes the
        /// contract.
        /// </summary>
        [DataMember]
        public decimal? minAmount { get; set; }

        [DataMember]
        public decimal? maxAmount { get; set; }

        [DataMember]
        public DateTime? startDate { get; set; }

        [DataMember]
        public DateTime? endDate { get; set; }

        [DataMember]
        public string MerchantName { get; set; }

        [DataMember]
        public string STAN { get; set; }

        [DataMember]
        public string URN { get; set; }

        [DataMember]
        public string ExternalReceiptNumber { get; set; }


        [DataMember]
        public int? CurrentPage { get; set; }

        [DataMember]
        public int PagesCount { get; set; }

        [DataMember]
        public int TransactionTypeId { get; set; }

        [DataMember]
        public int MessageTypeIdOther { get; set; }

        [DataMember]
        public int MessageTypeId { get; set; }

        [DataMember]
        public int? ResponseCode { get; set; }
        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public long TransId { get; set; }

        [DataMember]
        public int? TipfeesAdded { get; set; }

        [DataMember]
        public string OrderId { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string InvoiceReference { get; set; }

        [DataMember]
        public bool? IsOffline { get; set; }

        [DataMember]
        public bool? BinOnus { get; set; }

        [DataMember]
        public bool? BinOffus { get; set; }

        [DataMember]
        public string NetworkReferenceNumber { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public int? UserIdCanReund { get; set; }

        [DataMember]
        public int? TerminalTypeID { get; set; }

        [DataMember]
        public int? AggregatorId { get; set; }

        [DataMember]
        public bool AllTypes { get; set; }

        /// <summary>
        /// The DataTable travels as a DataMember beside the AllTypes flag, and its schema is
        /// serialized along with its rows, so both sides must agree on its columns.
        /// </summary>
        [DataMember]
        public System.Data.DataTable dtTypesIDs { get; set; }
    }
}
