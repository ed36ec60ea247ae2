/*
 * Returns one result row per merchant in a bulk withdrawal; the row type has the same four string
 * members as AggMerchantWithdrawalResponse.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class BulkMerchantWithdrawalAMSRes : TransformResponseBase
    {

        [DataMember]
        public List<BulkMerchantWithdrawlRes> BulkMerchantResponse { get; set; }
    }

    /// <summary>
    /// The data contract name defaults to the class name, so renaming this class changes its
    /// serialized name.
    /// </summary>
    [DataContract]
    public class BulkMerchantWithdrawlRes
    {

        [DataMember]
        public string MerchantRefId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string WithdrawalAmount { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
