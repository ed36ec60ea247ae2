/*
 * Defines the response carrying the last invoice's details on top of CubeResponseBase. Every
 * member is a string that is left out of the output when null, so a receiver sees null for any
 * field the sender never set.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Cube;
namespace Common.Message.CubeMessages.InvoiceCloudMessages
{
    [DataContract]
    public class GetLastInvoiceRes : CubeResponseBase
    {
        /// <summary>
        /// IsRequired = false lets this and the following members be missing from incoming data
        /// without failing deserialization; a missing member stays null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWActionCode { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWMessage { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ServiceId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string InvoiceNo { get; set; }

        /// <summary>
        /// Amount travels as text rather than as a number, so its format and parsing are left to
        /// whoever sets and reads it.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Amount { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MobileNo { get; set; }
    }

}
