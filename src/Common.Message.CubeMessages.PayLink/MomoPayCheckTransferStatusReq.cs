/*
 * Transfer status query that identifies the transfer by a Guid reference, along with a long master
 * transaction id and a long child merchant id.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MomoPayCheckTransferStatusReq: PayLinkRequestBase
    {
        [DataMember]
        public System.Guid TransferReferenceId { get; set; }
        /// <summary>
        /// Both ids are long, so a caller that leaves them unset sends 0.
        /// </summary>
        [DataMember]
        public long MasterTransactionId { get; set; }
        [DataMember]
        public long ChildMerchantId { get; set; }

    }
}
