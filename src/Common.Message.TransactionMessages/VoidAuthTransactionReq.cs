/*
 * Asks to void an authorized transaction by id and network reference, and carries a user name and
 * password as ordinary string members of the contract.
 */
using Framework.Definitions.Transform;


using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class VoidAuthTransactionReq : TransformRequestBase
    {
        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserPassword { get; set; }

        [DataMember]
        public string NetworkReference { get; set; }
    }
}
