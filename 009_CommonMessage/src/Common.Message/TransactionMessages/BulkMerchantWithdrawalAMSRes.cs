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

    [DataContract]
    public class BulkMerchantWithdrawlRes
    {

        public string MerchantRefId { get; set; }
        public string MerchantName { get; set; }
        public string WithdrawalAmount { get; set; }

        public string Message { get; set; }
    }
}
