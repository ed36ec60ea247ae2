/*
 * Returns per-merchant withdrawal outcomes as rows of four strings, plus one DecimalFraction value
 * for the whole response rather than one per row.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class AggMerchantWithdrawalRes : TransformResponseBase
    {
        [DataMember]
        public List<AggMerchantWithdrawalResponse> AggMerchantResponse { get; set; }
        [DataMember]
        public int DecimalFraction { get; set; }
    }

    [DataContract]
    public class AggMerchantWithdrawalResponse
    {
        [DataMember]
        public string MerchantRefId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        /// <summary>
        /// The amount travels as a string, not a decimal, so any numeric use needs parsing on the
        /// receiving side.
        /// </summary>
        [DataMember]
        public string WithdrawalAmount { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
