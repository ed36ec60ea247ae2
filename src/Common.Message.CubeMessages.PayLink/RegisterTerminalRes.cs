/*
 * Response contract for a terminal registration. It gives ids as decimals, the node as an int and
 * names as strings.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class RegisterTerminalRes : PayLinkResponseBase
    {
        /// <summary>
        /// TerminalId is a decimal here, unlike the string TerminalId in RegisterMerchantRes.
        /// </summary>
        [DataMember]
        public decimal TerminalId { get; set; }
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public decimal PrimaryMerchantId { get; set; }
        [DataMember]
        public string PrimaryMerchantName { get; set; }
        [DataMember]
        public string TerminalUserName { get; set; }
    }
}
