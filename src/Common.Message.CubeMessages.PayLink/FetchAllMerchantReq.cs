/*
 * Request contract for fetching all merchants of a bank. It is built on the Cube request base
 * rather than the PayLink one and carries a local timestamp string and a secure hash.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class FetchAllMerchantReq : CubeRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
       
    }
}
