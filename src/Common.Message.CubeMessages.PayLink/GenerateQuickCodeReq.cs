/*
 * Request contract that carries the decimal AmountValue for which a quick code is generated.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GenerateQuickCodeReq : PayLinkRequestBase
    {
        [DataMember]
        public decimal AmountValue { get; set; }
    }
}
