/*
 * Holds placeholder payer values, names of merchant-defined data fields, commerce indicator values
 * and the numbered transaction types. The text placeholders are all "NA" and the postal code is
 * "00000", so a request filled from these values has the same billing data as any other filled the
 * same way.
 */
namespace Common.Constants
{
    public static class CyberSourceConstants
    {
        public const string DefaultConsumerName = "NA";
        public const string DefaultAddress1 = "NA";
        public const string DefaultCity = "NA";
        public const string DefaultState = "NA";
        public const string DefaultCountry = "NA";
        public const string DefaultPostalCode = "00000";
        public const string DefaultEmail = "null@cybersource.com";
        public const string CommerceIndicatorInternet = "internet";
        public const string CommerceIndicatorspa = "spa";
        public const string CommerceIndicatorvbv = "vbv";
        /// <summary>
        /// Each holds its own number as a string. Only 2, 3, 5, 8 to 12, 14, 18 to 22 and 25 to 28
        /// have constants, so numbers such as 1, 4 or 13 have none.
        /// </summary>
        public const string MerchantDefinedData2 = "2";
        public const string MerchantDefinedData3 = "3";
        public const string MerchantDefinedData5 = "5";
        public const string MerchantDefinedData8 = "8";
        public const string MerchantDefinedData9 = "9";
        public const string MerchantDefinedData10 = "10";
        public const string MerchantDefinedData11 = "11";
        public const string MerchantDefinedData12 = "12";
        public const string MerchantDefinedData14 = "14";
        public const string MerchantDefinedData18 = "18";
        public const string MerchantDefinedData19 = "19";
        public const string MerchantDefinedData20 = "20";
        public const string MerchantDefinedData21 = "21";
        public const string MerchantDefinedData22 = "22";
        public const string MerchantDefinedData25 = "25";
        public const string MerchantDefinedData26 = "26";
        public const string MerchantDefinedData27 = "27";
        public const string MerchantDefinedData28 = "28";

        /// <summary>
        /// Numbers 18 transaction types from 1 to 18 with no gaps, so a stored value from 1 to 18
        /// casts back to exactly one name.
        /// </summary>
        public enum TrasnactionType
        {
            Authentication = 1,
            Authentication_Setup = 2,
            Authentication_Validation = 3,
            CapturePayment = 4,
            Check_3DS = 5,
            DecisionManager = 6,
            ProcessAuthorizationReversal = 7,
            ProcessPayment = 8,
            Refund = 9,
            RefundCapture = 10,
            SetupPayerAuthentication = 11,
            TimeOutReversal = 12,
            TimeOutVoid = 13,
            TransactionSearch = 14,
            VoidCapture = 15,
            VoidCredit = 16,
            VoidPayment = 17,
            VoidRefund = 18
        }
    }
}
