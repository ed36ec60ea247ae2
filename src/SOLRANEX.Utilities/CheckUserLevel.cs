/*
 * Classifies a user-type string as merchant-side or not: it parses the string into SystemUserType
 * and matches it against a fixed set of members, and text that parses to no member counts as not
 * merchant.
 */
using System;
using Common.Constants;

namespace SOLRANEX.Utilities
{
    public static class CheckUserLevel
    {
        /// <summary>True for the types of the users who belong to a merchant (rather than to a bank or the system).</summary>
        public static bool IsMerchantLevel(string userType)
        {
            SystemUserType type;
            // Parsing is case-sensitive, so "merchant" gives false, and null gives false. A
            // numeric string parses to that value and is merchant only if it equals a listed
            // member.
            if (!Enum.TryParse(userType, out type))
                return false;
            switch (type)
            {
                // Adding a merchant-side member to SystemUserType needs a case here, or that
                // member reads as not merchant.
                case SystemUserType.Merchant:
                case SystemUserType.MerchantAdmin:
                case SystemUserType.MerchantUser:
                case SystemUserType.MerchantUserFinancial:
                case SystemUserType.MerchantUserPortal:
                case SystemUserType.MerchantUserInvoicePortral:
                case SystemUserType.MerchantBranchUser:
                case SystemUserType.SubMerchantUser:
                case SystemUserType.AggregatorMerchantAdmin:
                case SystemUserType.Terminal:
                case SystemUserType.POSUser:
                case SystemUserType.Cashier:
                case SystemUserType.CashierUser:
                    return true;
                default:
                    return false;
            }
        }
    }
}
