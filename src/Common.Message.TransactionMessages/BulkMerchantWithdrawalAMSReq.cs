/*
 * Requests a bulk withdrawal for one bank, with an optional amount and the merchant balance rows
 * to include.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class BulkMerchantWithdrawalAMSReq : TransformRequestBase
    {

        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public decimal? WithdrawalAmount { get; set; }

        /// <summary>
        /// The list has no initializer, so it is null unless the caller assigns it.
        /// </summary>
        [DataMember]
        public List<MerchantAMSBalance> MerchantAMSBalance { get; set; }
    }

}
