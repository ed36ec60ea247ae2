/*
 * Adds the fields shared by the PWMS requests to CubeRequestBase: card acceptor terminal and ID
 * code, a secure hash and a local transaction time.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;
#endregion Dependencies

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class PWMSRequestBase : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember]
        public string CardAcceptorIDcode { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
        /// <summary>
        /// This is a plain string, so this type neither checks nor parses its date format.
        /// </summary>
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
    }
}
