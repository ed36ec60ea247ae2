/*
 * A request that names one transaction by its integer id. CheckTxnStatusRes reports whether that
 * transaction is paid.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class CheckTxnStatusReq : PWMSRequestBase
    {
        [DataMember]
        public int TxnId { get; set; }
    }
}
