/*
 * Request for one order's details, keyed by a string Id together with a MerchantId and a
 * TerminalId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    [DataContract]
    public class GetOrderDetailsRequest : TransformRequestBase
    {
        /// <summary>
        /// A string here, while GetOrderDetailsResponse returns OrderId as a long.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public long TerminalId { get; set; }
    }
}
