/*
 * Request built on CubeRequestBase rather than RequestBase, carrying merchant identifiers, a
 * string amount and integer message codes.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Cube;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class BalanceManagementReq : CubeRequestBase
    {

        [DataMember]
        public string MerchantRefId { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string Amount { get; set; }
        /// <summary>
        /// IsRequired = false lets deserialization succeed when the field is absent, and
        /// EmitDefaultValue = false leaves it out of the output while it is null; SecureHash
        /// behaves the same way.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SecureHash { get; set; }

        [DataMember]
        public int MessageTypeID { get; set; }
        [DataMember]
        public int ProcessingCode { get; set; }
        [DataMember]
        public string PWMSTxnId { get; set; }
    }
}
