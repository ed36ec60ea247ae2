/*
 * Adds a TxnId string to the Message and Success fields inherited from PWMSResponseBase.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;
#endregion Dependencies

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class StartOTPTransferRes:PWMSResponseBase
    {
        [DataMember]
        public string TxnId { get; set; }
    }
}
