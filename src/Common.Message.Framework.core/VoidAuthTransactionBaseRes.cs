/*
 * Response carrying an external transaction id, a SuccessEnum outcome, an error ticket and a list
 * of error strings on top of ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    public class VoidAuthTransactionBaseRes:ResponseBase
    {
        [DataMember]
        public string ExternalTxnId { get; set; }

        [DataMember]
        public SuccessEnum Success { get; set; }

        [DataMember]
        public string ErrorTicket { get; set; }

        [DataMember]
        public List<string> Errors { get; set; }
    }
}
