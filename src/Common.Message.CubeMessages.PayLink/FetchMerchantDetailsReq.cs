/*
 * Defines the request for merchant details, built on CubeRequestBase rather than
 * PayLinkRequestBase. Every member is optional and is left out of the output when it holds its
 * default value.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
#pragma warning disable 
    public class FetchMerchantDetailsReq : CubeRequestBase
    {
        /// <summary>
        /// A MerchantId of 0 is not written, and a missing element reads back as 0.
        /// </summary>
        [DataMember(IsRequired =false, EmitDefaultValue = false)]
        public decimal MerchantId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long TerminalId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SecureHash { get; set; }

        /// <summary>
        /// Nullable int here, while PayLinkRequestBase declares ClientId as long; null is omitted
        /// from the output.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? ClientId { get; set; }

        /// <summary>
        /// False is omitted from the output and reads back as false, so the receiver cannot tell
        /// false from absent.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsQRLink { get; set; }
    }
}
