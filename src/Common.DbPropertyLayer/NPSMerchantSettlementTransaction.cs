/*
 * Extends TransactionData with NPS settlement fields: category code, city and country names,
 * acquiring and forwarding institution codes, encrypted card number, capture date, external
 * receipt token and a 3D token. CategoryCodeID and CaptureDate are strings here.
 */
namespace Common.DbPropertyLayer
{
    public class NPSMerchantSettlementTransaction : TransactionData
    {
        public virtual string CategoryCodeID { get; set; }
        public virtual string CityName { get; set; }
        public virtual string CountryName { get; set; }

        public virtual string AcquiringInstitutionIdentificationCode { get; set; }
        public virtual string ForwardingInstID { get; set; }
        public virtual string EncryptedCardNo { get; set; }

        public virtual string CaptureDate { get; set; }
        public virtual string ExternalReceiptToken { get; set; }

        public virtual string Token3D { get; set; }

        public virtual string AcquiringInstitutionIdentificationCodePOS { get; set; }

    }
}
