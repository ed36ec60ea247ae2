/*
 * Reply listing fetched transactions as TransactionData rows from Common.DbPropertyLayer. The
 * constructor does not create the list, so Transactions is null, not empty, until it is assigned.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;


namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchAllTransactionRes : TransformResponseBase
    {
        #region Constructors

        public FetchAllTransactionRes()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public List<TransactionData> Transactions { get; set; }

        #endregion
    }
}
