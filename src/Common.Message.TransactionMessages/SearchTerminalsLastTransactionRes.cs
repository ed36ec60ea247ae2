/*
 * Reply listing TerminalsLastTransaction rows from Common.DbPropertyLayer, with an int TotalCount
 * set separately from the list. The list is null until assigned.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTerminalsLastTransactionRes : TransformResponseBase
    {
        #region Properties

        [DataMember]
        public List<TerminalsLastTransaction> TerminalsLastTransactionList { get; set; }

        #endregion

        #region Properties

        [DataMember]
        public int TotalCount { get; set; }

        #endregion
    }
}
