/*
 * Request that registers a merchant with PWMS: contact and location data, identification, wallet
 * terminal and Tahweel or Cube bank links, plus status flags. Numeric fields are not nullable
 * except IssuancePlaceOfficeId, so an unset one is sent as 0 or false and not as missing.
 */
using Common.Constants;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class RegisterMerchantReq : PWMSIntegrationRequestBase
    {
        public string MobileNumber { get; set; }
        public string Name { get; set; }
        public string MID { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string MerchantCategoryCode { get; set; }
        public decimal CoordinatesLongitude { get; set; }
        public decimal CoordinatesLatitude { get; set; }
        public string NationalId { get; set; }

        /// <summary>
        /// IdentificationNumber and IdentificationType go together; the type is an int code.
        /// </summary>
        public string IdentificationNumber { get; set; }
        public int IdentificationType { get; set; }
        public long TerminalIDForWallet { get; set; }
        /// <summary>
        /// TahweelSchemeID is a long here but an int in UnRegisterMobileReq.
        /// </summary>
        public long TahweelSchemeID { get; set; }
        public string TahweelBankId { get; set; }
        public long CubeBankId { get; set; }
        /// <summary>
        /// Only meaningful with TahweelParentMerchantIdTahweel, which names the parent when this
        /// flag is true.
        /// </summary>
        public bool TahweelIsParentMerchant { get; set; }
        public string TahweelParentMerchantIdTahweel { get; set; }
        public bool Suspend { get; set; }
        public bool IsMerchantActive { get; set; }
        public int TerminalStatus { get; set; }
        public int MerchantType { get; set; }
        public int ParentMerchantType { get; set; }
        /// <summary>
        /// The only nullable field, so a missing value can stay null instead of turning into 0.
        /// </summary>
        public int? IssuancePlaceOfficeId { get; set; }
    }
}
