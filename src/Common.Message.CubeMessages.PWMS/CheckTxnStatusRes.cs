/*
 * A transaction-status reply whose paid flag is a string, not a bool.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class CheckTxnStatusRes : PWMSResponseBase
    {
        [DataMember]
        public string IsPaid { get; set; }
    }
}
