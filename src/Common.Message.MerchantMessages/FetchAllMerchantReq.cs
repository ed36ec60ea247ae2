/*
 * Request for all merchants, filtered by a bank id and an optional terminal node id, with an
 * IsForDeploy flag.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchAllMerchantReq : TransformRequestBase
    {
        [DataMember]
        public bool IsForDeploy { get; set; }

        [DataMember]
        public long BankId { get; set; }

        /// <summary>
        /// Nullable, so it can be left unset, unlike BankId, which defaults to 0.
        /// </summary>
        [DataMember]
        public int? TerminalNodeId { get; set; }
    }
}
