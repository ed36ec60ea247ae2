/*
 * Defines the void request for an authorized transaction, adding a numeric transaction ID and a
 * network reference to PayLinkRequestBase.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class VoidAuthTransactionReq : PayLinkRequestBase
    {
        /// <summary>
        /// A long, so an unset ID is sent as 0.
        /// </summary>
        [DataMember]
        public long TransactionId { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
    }
}
