/*
 * Request and reply for removing a wallet merchant registration. The optional string members use
 * EmitDefaultValue = false, so a null value is left out of the serialized message. IsRequired =
 * false lets a message that lacks them still deserialize.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.PWMSMessages
{
    [DataContract]
    public class UnregisterWalletMerchantRes : CubeResponseBase
    {
        [DataMember (IsRequired = false, EmitDefaultValue = false)]
        public string MWActionCode { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string MWMessage { get; set; }
	}

    [DataContract]
    public class UnregisterWalletMerchantReq : CubeRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        /// <summary>
        /// A non-nullable decimal, so it always has a value, which is zero when never set.
        /// </summary>
        [DataMember]
        public decimal TerminalId { get; set; }


        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public string SecureHash { get; set; }
    }
}
