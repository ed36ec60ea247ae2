/*
 * Defines the request for the last invoice of a card acceptor terminal, serialized as a data
 * contract on top of CubeRequestBase. Only the terminal ID is always written; every other member
 * is left out when null.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Cube;
namespace Common.Message.CubeMessages.InvoiceCloudMessages
{
    [DataContract]
#pragma warning disable 
    public class GetLastInvoiceReq : CubeRequestBase
    {
        /// <summary>
        /// Uses the default EmitDefaultValue of true, so a null terminal ID is still written as a
        /// nil element instead of being dropped like the members below.
        /// </summary>
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue =false)]
        public string CardAcceptorIDcode { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SecureHash { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string RequestLanguage { get; set; }
    }
}
