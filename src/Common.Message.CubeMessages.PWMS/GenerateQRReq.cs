/*
 * A QR-code request whose members are all optional and are all dropped from the output when they
 * hold their default value. Null strings and zero numbers therefore never appear on the wire.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class GenerateQRReq : PWMSRequestBase
    {
        /// <summary>
        /// Zero is the default for int, so an amount of 0 is dropped and arrives as absent.
        /// CurrencyCodeTrxn behaves the same way.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int AmountTrxn { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int CurrencyCodeTrxn { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OrderId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ConsumerMobileNumber { get; set; }
        
        
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string StoreLabel { get; set; }
        
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string LoyaltyNumber { get; set; }
        
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CustomerLabel { get; set; }
        
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PurposeOfTransaction { get; set; }
    }
}
