/*
 * Reply to an AMS transaction search. It holds the AMSTransactionSearch rows, a separate list of
 * non-settled rows, a total count, summed amounts and merchant balances, the bank name and
 * DecimalFraction.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchAMSTransactionRes : TransformResponseBase
    {
        #region Properties

        [DataMember]
        public List<AMSTransactionSearch> TransactionlList { get; set; }

        /// <summary>
        /// TotalCount, the amounts and the balances are non-nullable, so they read 0 rather than
        /// null when they are left unset.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public decimal TotalAmount { get; set; }

        [DataMember]
        public decimal TotalNetAmount { get; set; }

        [DataMember]
        public decimal MerchantBalance { get; set; }

        [DataMember]
        public string BankName { get; set; }

        [DataMember]
        public decimal MerchantAllBalance { get; set; }

        [DataMember]
        public List<AMSTransactionNonSettledSearch> TransactionNonSettledList { get; set; }

        [DataMember]
        public Int32 DecimalFraction { get; set; }

        #endregion
    }
}
