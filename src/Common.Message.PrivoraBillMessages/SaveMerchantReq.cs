/*
 * Updates a merchant's profile: terminal, names, category, country and state, address, contact,
 * bank account name and login details. MerchantId is a long here, whereas the dashboard, document
 * and order requests carry it as a decimal. Unlike RegisterMerchantReq, it uses the plain request
 * base and adds CountryId but no files.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class SaveMerchantReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameters
        /// </summary>
        [DataMember]
        public long MerchantId { get; set; }
        [DataMember]
        public long TerminalId { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public int CategoryCodeId { get; set; }
        [DataMember]
        public long CountryId { get; set; }
        [DataMember]
        public long StateId { get; set; }
        [DataMember]
        public string Address1 { get; set; }
        [DataMember]
        public string ContactPersonPhone { get; set; }
        [DataMember]
        public string BankAccName { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
}
