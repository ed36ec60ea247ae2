/*
 * The default terms text is a const, so callers take a copy of it when they compile.
 */
namespace Common.Constants
{
    /// <summary>Default texts of merchant settings.</summary>
    public static class GenericConstants
    {
        public const string DefaultMerchantTermsAndConditions = "Payments made to this merchant are subject to the terms and conditions of its bank.";
    }
}
