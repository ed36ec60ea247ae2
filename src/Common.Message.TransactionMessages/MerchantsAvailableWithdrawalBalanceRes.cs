/*
 * Returns MerchantAMSBalance rows, the same row type BulkMerchantWithdrawalAMSReq accepts, plus a
 * DecimalFraction value.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;
using Common.DbPropertyLayer;
using System.Collections.Generic;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class MerchantsAvailableWithdrawalBalanceRes : TransformResponseBase
    {

        /// <summary>
        /// The list is null when none is assigned.
        /// </summary>
        [DataMember]
        public List<MerchantAMSBalance> Merchant { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
