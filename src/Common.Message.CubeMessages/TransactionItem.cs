/*
 * A data-contract transaction entry: a title and the invoice display items shown beneath it.
 */
using Common.Message.CubeMessages.PayLink;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]
    public class TransactionItem
    {
        [DataMember]
        public List<InvoiceDisplayData> DisplayData { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
