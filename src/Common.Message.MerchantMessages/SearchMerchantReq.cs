/*
 * Merchant search filter covering identity fields, status flags, bank and acquirer, category and
 * parent, aggregator and bulk master ids, creation and update date windows, and lookup strings
 * such as CyberSourceMID and NationalId.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchMerchantReq : SearchRequestBase
    {
        [DataMember]
        public int? MerchantRefId { get; set; }

        /// <summary>
        /// MerchantId, BankId, CategoryCodeId and MerchantParentId are not nullable and default to
        /// 0, unlike the nullable filters, so the type alone cannot tell an unset value from 0.
        /// </summary>
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public string AcquirerId { get; set; }

        [DataMember]
        public int CategoryCodeId { get; set; }

        [DataMember]
        public int MerchantParentId { get; set; }

        /// <summary>
        /// Each date window is a From/To pair of DateTime?, so either end can be left unset.
        /// </summary>
        [DataMember]
        public DateTime? CreationDateFrom { get; set; }

        [DataMember]
        public DateTime? CreationDateTo { get; set; }

        [DataMember]
        public DateTime? UpdatedDateFrom { get; set; }

        [DataMember]
        public DateTime? UpdatedDateTo { get; set; }

        [DataMember]
        public int? AggregatorId { get; set; }

        [DataMember]
        public long? BulkMerchantMasterId { get; set; }

        [DataMember]
        public string CyberSourceMID { get; set; }

        [DataMember]
        public bool? IsDeleted { get; set; }

        [DataMember]
        public int? TerminalNodeId { get; set; }

        [DataMember]
        public bool? IsDocumentsReceived { get; set; }

        [DataMember]
        public string NationalId { get; set; }
    }
}
