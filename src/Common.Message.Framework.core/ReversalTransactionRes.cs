/*
 * Response data contract whose outcome is a plain bool, not the SuccessEnum the other responses
 * use.
 */
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class ReversalTransactionRes : ResponseBase
    {
        [DataMember]
        public bool Success { get; set; }
    }
}
