/*
 * Request contract that asks for a 3-D transaction's details, identified only by the
 * TransactionToken string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Fetch3DTransactionReq : PayLinkRequestBase
    {
        [DataMember]
        public string TransactionToken { get; set; }
    }
}
