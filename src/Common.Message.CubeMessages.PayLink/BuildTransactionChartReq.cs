/*
 * Defines the filters for a transaction chart request on top of PayLinkRequestBase. Every member
 * uses the default DataMember settings, so null strings and a null DurationType are written as nil
 * elements rather than left out.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class BuildTransactionChartReq : PayLinkRequestBase
    {
        [DataMember]
        public string DateFrom { get; set; }

        [DataMember]
        public string DateTo { get; set; }

        [DataMember]
        public string Channel { get; set; }

        [DataMember]
        public bool IsPrimaryMerchant { get; set; }

        [DataMember]
        public string FilterTerminalId { get; set; }

        [DataMember]
        public string ConsumerMobile { get; set; }

        [DataMember]
        public string NetworkReference { get; set; }

        /// <summary>
        /// Nullable, so the sender can leave the duration category unset; null is still written out
        /// explicitly.
        /// </summary>
        [DataMember]
        public DurationType? DurationType { get; set; }
    }
}
