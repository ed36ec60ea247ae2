/*
 * A transfer-confirmation reply whose id and date are strings, although the request side sends
 * TxnId as an int.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class ConfirmOTPTransferRes : PWMSResponseBase
    {
        [DataMember]
        public string TxnId { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
    }
}
