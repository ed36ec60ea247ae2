/*
 * Response contract for voiding an authorization, returning only the external transaction id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class VoidAuthTransactionRes: PayLinkResponseBase
    {  
        [DataMember]
        public string ExternalTxnId { get; set; }
    }
}
