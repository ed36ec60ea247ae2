/*
 * Registration request for a new merchant, built on the Ext request base rather than the plain
 * one. It carries maker, contact, address, bank-account and login details plus uploaded files.
 */
using Common.Message.CubeMessages.PayLink;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class RegisterMerchantReq : PrivoraBillExtRequestBase
    {
        [DataMember]
        public string MakerUserName { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public int CategoryCodeId { get; set; }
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
        [DataMember]
        public List<MerchantFile> MerchantFiles { get; set; }
        /// <summary>
        /// IsSubMerchant defaults to false, so a sender must set it explicitly to register a
        /// sub-merchant.
        /// </summary>
        [DataMember]
        public bool IsSubMerchant { get; set; }
    }
}
