/*
 * Reply to the main transaction search, carrying the SearchTransaction rows, the TransactionTypes
 * list, an int TotalCount, a decimal TotalAmount and the bank name.
 */
using Common.DbPropertyLayer;
using System.Runtime.Serialization;
using Framework.Definitions.Transform;
using System.Collections.Generic;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTransactionRes : TransformResponseBase
    {
        #region Constructors



        #endregion

        #region Properties
        [DataMember]
        public List<SearchTransaction> TransactionlList { get; set; }
        

        [DataMember]
        public List<TransactionTypes> TransactionTypes { get; set; }

        /// <summary>
        /// TotalCount and TotalAmount are non-nullable, so an unset reply reports 0 for both rather
        /// than null.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public decimal TotalAmount { get; set; }

        [DataMember]
        public string BankName { get; set; }
        #endregion
    }
}
