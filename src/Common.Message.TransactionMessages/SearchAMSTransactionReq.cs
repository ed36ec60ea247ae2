/*
 * Search filters for AMS transactions, built on SearchRequestBase, which resolves through the
 * enclosing namespaces since no using brings it in. Every value-type filter except
 * AggregatorSubMerchant is nullable, so an unset filter is sent as null rather than as a default
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchAMSTransactionReq : SearchRequestBase
    {
        #region Constructors




        #endregion
        [DataMember]
        public Nullable<Int64> BankId { get; set; }

        [DataMember]
        public Nullable<Int32> MerchantRefID { get; set; }

        /// <summary>
        /// startDate and endDate keep their lower-case names, which are also their serialized
        /// member names, so callers must match that casing.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> startDate { get; set; }

        [DataMember]
        public Nullable<DateTime> endDate { get; set; }

        [DataMember]
        public Nullable<Int32> TransactionTypeId { get; set; }

        [DataMember]
        public Nullable<Int32> TypeId { get; set; }

        [DataMember]
        public Nullable<Int64> TrxnID { get; set; }

        [DataMember]
        public Nullable<Boolean> IsWithdrawalType { get; set; }

        [DataMember]
        public Nullable<Int64> MerchantBranchID { get; set; }


        [DataMember]
        public Nullable<bool> IsSettled { get; set; }

        [DataMember]
        public Nullable<bool> MerchantIsSVA { get; set; }

        [DataMember]
        public Nullable<bool> IsWithdrawal { get; set; }

        [DataMember]
        public Nullable<Int32> AggregatorId { get; set; }

        [DataMember]
        public bool AggregatorSubMerchant { get; set; }

        [DataMember]
        public Nullable<Int32> ParentId { get; set; }

        [DataMember]
        public Nullable<Int32> SelectedMerchantRefId { get; set; }

        [DataMember]
        public Nullable<Int32> TotalCountParam { get; set; }
        [DataMember]
        public string URN { get; set; }

    }
}
