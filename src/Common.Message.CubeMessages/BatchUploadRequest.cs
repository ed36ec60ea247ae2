/*
 * Request contract for uploading a batch in chunks. Each message carries batch, merchant and
 * terminal keys, totals for the whole batch (TransactionCount, ChunksCount, TotalChecksum) and the
 * position of this chunk in ChunkSequnce. The wire keys are the short DataMember names such as
 * "BID" and "SEQ". The contract is named "BatchUploadRequest" although the class is
 * BatchUploadModel.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages
{
    [DataContract(Name = "BatchUploadRequest")]
    public class BatchUploadModel : CubeRequestBase
    {
        [DataMember(Name = "BID")]
        public string BatchID { get; set; }
        [DataMember(Name = "MID")]
        public string MerchantID { get; set; }
        [DataMember(Name = "TID")]
        public string TerminalID { get; set; }
        [DataMember(Name = "STAN")]
        public string STAN { get; set; }
        [DataMember(Name = "LTime")]
        public string LocalTransTime { get; set; }
        [DataMember(Name = "CapDate")]
        public string CaptureDate { get; set; }
        [DataMember(Name = "AC")]
        public string Acquirer { get; set; }
        [DataMember(Name = "Versions")]
        public string Versions { get; set; }
        [DataMember(Name = "TC")]
        public int TransactionCount { get; set; }
        [DataMember(Name = "CC")]
        public int ChunksCount { get; set; }
        [DataMember(Name = "CRC")]
        public long TotalChecksum { get; set; }
        [DataMember(Name = "SEQ")]
        public int ChunkSequnce { get; set; }
        [DataMember(Name = "DATA")]
        public string DATA { get; set; }
        /// <summary>
        /// Nullable, so a payload without "HostID" deserializes to null rather than 0.
        /// </summary>
        [DataMember(Name = "HostID")]
        public int? HostID { get; set; }
        [DataMember(Name = "TList")]
        public List<TransactionModel> TransactionList { get; set; }
    }
}
