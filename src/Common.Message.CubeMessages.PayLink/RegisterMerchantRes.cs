/*
 * Response contract that returns, all as strings, the identifiers produced by a merchant
 * registration and the merchant's secure key.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class RegisterMerchantRes : PayLinkResponseBase
    {
        [DataMember]
        public string ApprovalPipelineId { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        /// <summary>
        /// TerminalId is a string here but a decimal in RegisterTerminalRes.
        /// </summary>
        [DataMember]
        public string TerminalId { get; set; }
        [DataMember]
        public string DecryptedMerchantSecureKey { get; set; }

    }
}
