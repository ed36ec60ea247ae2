/*
 * Defines a paged invoice transaction search request on top of CubeRequestBase. It carries the
 * same terminal, hash, time and language members as the last-invoice request, plus a date range
 * and paging values.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Cube;
namespace Common.Message.CubeMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SearchInvoiceTransactionsReq : CubeRequestBase
    {
        /// <summary>
        /// Always written, even when null, because it keeps the default EmitDefaultValue of true.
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

        /// <summary>
        /// DateFrom and DateTo are plain strings, so this type fixes no date format and does not
        /// check that the range is in order.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateFrom { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTo { get; set; }

        /// <summary>
        /// With EmitDefaultValue = false a value of 0 is not written, and a missing element
        /// deserializes to 0, so "zero" and "not sent" look the same to the receiver.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int DisplayLength { get; set; }

        /// <summary>
        /// Same rule as DisplayLength: a start offset of 0 is omitted from the output and comes
        /// back as 0.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int DisplayStart { get; set; }
    }
}
