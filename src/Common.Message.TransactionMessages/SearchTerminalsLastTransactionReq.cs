/*
 * Search filters for each terminal's last transaction, adding only an optional merchant reference
 * and branch to SearchRequestBase.
 */
using Common.DbPropertyLayer;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTerminalsLastTransactionReq : SearchRequestBase
    {
        #region Properties

        [DataMember]
        public int? MerchantRefId { get; set; }

        [DataMember]
        public long? MerchantBranchId { get; set; }

        #endregion
    }
}
