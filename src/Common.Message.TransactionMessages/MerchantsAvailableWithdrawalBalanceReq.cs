/*
 * Asks for available withdrawal balances for a merchant and bank and passes AMS transaction rows;
 * it has the same three members as FetchMerchantBalanceReq, without ParentId.
 */
using Framework.Definitions.Transform;
using Common.DbPropertyLayer;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class MerchantsAvailableWithdrawalBalanceReq : TransformRequestBase
    {
        [DataMember]
        public long MerchantRefId { get; set; }

        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public List<AMSTransactions> AMSTransactions { get; set; }
    }
}
