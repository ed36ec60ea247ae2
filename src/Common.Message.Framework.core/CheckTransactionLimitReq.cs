/*
 * Request data contract pairing a Merchant entity with a decimal total amount, both serialized
 * under their property names.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CheckTransactionLimitReq : RequestBase
    {
        [DataMember]
        public Merchant TransactionMerchant { get; set; }

        [DataMember]
        public decimal TotalTransactionAmount { get; set; }
    }
}
