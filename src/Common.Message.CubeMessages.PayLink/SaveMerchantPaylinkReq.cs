/*
 * Request contract that holds basic merchant details for a pay link: names, category, location,
 * contact phone, bank account name and user name.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class SaveMerchantPaylinkReq : PayLinkRequestBase
    {
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        /// <summary>
        /// CategoryCodeId, CountryId and StateId are non-nullable, so an omitted value arrives as
        /// 0, not null as in RegisterMerchantReq.
        /// </summary>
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
    }
}
