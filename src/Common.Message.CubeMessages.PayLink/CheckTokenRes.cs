/*
 * Token check reply that returns IsValid alongside Success and Message, plus the UserName,
 * MerchantId and TerminalId strings.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckTokenRes : CubeResponseBase
    {
        /// <summary>
        /// IsValid is separate from Success, and both read as false when absent from the payload.
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string MerchantId { get; set; }

        [DataMember]
        public string TerminalId { get; set; }
    }



}
