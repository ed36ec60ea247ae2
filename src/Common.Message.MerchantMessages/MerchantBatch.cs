/*
 * Request/response pairs for fetching, saving and searching merchant batches. Fetch and save
 * exchange the whole TerminalMerchantBatch entity, while search returns SearchMerchantBatch rows
 * plus a TotalCount. The search request extends SearchRequestBase, and the rest use the transform
 * bases.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchMerchantBatchRes : TransformResponseBase
    {
        [DataMember()]
        public TerminalMerchantBatch TerminalMerchantBatch { get; set; }

        [DataMember()]
        public long? BankId { get; set; }
    }

    [DataContract]
    public class FetchMerchantBatchReq : TransformRequestBase
    {
        [DataMember()]
        public long Id { get; set; }
    }

    [DataContract]
    public class SaveMerchantBatchRes : TransformResponseBase
    {
        /// <summary>
        /// NewBatchId and BatchStatus are both decimals, and SearchMerchantBatchsReq also takes
        /// BatchId as a decimal, so a saved id can be passed into a search unchanged.
        /// </summary>
        [DataMember()]
        public decimal NewBatchId { get; set; }
        [DataMember()]
        public decimal BatchStatus { get; set; }
    }

    [DataContract]
    public class SaveMerchantBatchReq : TransformRequestBase
    {
        [DataMember()]
        public TerminalMerchantBatch MerchantBatch { get; set; }

    }

    [DataContract]
    public class SearchMerchantBatchsRes : TransformResponseBase
    {
        [DataMember()]
        public int TotalCount { get; set; }

        [DataMember()]
        public List<Common.DbPropertyLayer.SearchMerchantBatch> MerchantBatchs { get; set; }
    }

    [DataContract]
    public class SearchMerchantBatchsReq : SearchRequestBase
    {
        [DataMember()]
        public int MerchantRefId { get; set; }

        [DataMember()]
        public int NodeId { get; set; }

        [DataMember()]
        public decimal BatchId { get; set; }

        /// <summary>
        /// These non-nullable filters default to zero when the caller does not set them.
        /// </summary>
        [DataMember()]
        public long BankId { get; set; }
    }
}
