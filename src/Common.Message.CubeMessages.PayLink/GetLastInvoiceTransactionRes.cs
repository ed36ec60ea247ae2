/*
 * Response contract that describes one invoice transaction. Every value, including Time, Date and
 * the amounts, is a preformatted string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GetLastInvoiceTransactionRes : PayLinkResponseBase
    {
        [DataMember]
        public string Time { get; set; }

        [DataMember]
        public string TrxType { get; set; }

        /// <summary>
        /// Amount and TotalAmount are strings, so callers must parse them before doing any
        /// arithmetic.
        /// </summary>
        [DataMember]
        public string Amount { get; set; }

        [DataMember]
        public string TrxNumber { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string TotalAmount { get; set; }

    }
}
