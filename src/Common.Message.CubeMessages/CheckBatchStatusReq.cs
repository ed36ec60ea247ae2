/*
 * Request contract for querying a batch's status by BatchID, together with terminal and merchant
 * keys, a local time string and a SecureHash, each sent under its own property name.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]

    public class CheckBatchStatusReq : CubeRequestBase
    {
        [DataMember]
        public string BatchID { get; set; }
        [DataMember]
        public string NID { get; set; }
        [DataMember]
        public string CardAcceptorIDcode { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
    }



}
