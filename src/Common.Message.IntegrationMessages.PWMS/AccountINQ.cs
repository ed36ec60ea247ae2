/*
 * Account inquiry contract: the request names an account by mobile number, and the reply returns
 * profile fields, a balance, SMS and PN flags, loyalty points and a nested AccountMerchant record.
 */
using System;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class AccountInqReq : PWMSIntegrationRequestBase
    {
        public string MobileNumber { get; set; }
    }
    public class AccountInqRes : PWMSIntegrationResponseBase
    {
        public int Id { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// Decimal, so fractional balances are held exactly rather than with binary rounding.
        /// </summary>
        public decimal Balance { get; set; }
        public bool IsActive { get; set; }
        public bool SMSEnabled { get; set; }
        public bool PNEnabled { get; set; }
        public string Name { get; set; }
        public bool IsConfirmed { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, so an absent birth date stays null instead of becoming a default DateTime.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public string NationalNumber { get; set; }
        public string Address { get; set; }
        public string JobTitle { get; set; }
        public int LoyaltyPoints { get; set; }
        public AccountMerchant Merchant { get; set; }
    }

    /// <summary>
    /// Identifiers come in mixed types: MID and MerchantIDTahweel are strings, while TerminalID,
    /// TahweelSchemeID and ParentId are nullable numbers that may be left null.
    /// </summary>
    public class AccountMerchant
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string MID { get; set; }
        public long? TerminalID { get; set; }
        public string MerchantIDTahweel { get; set; }
        public long? TahweelSchemeID { get; set; }
        public int? ParentId { get; set; }

    }
}
