/*
 * Short processing codes are integers, and field 3 values are six-character strings. The EBS group
 * gives transaction names to some of the string values that already appear above.
 */
namespace Common.Constants
{
    /// <summary>
    /// Processing codes: the short numeric codes of wallet (Meeza) and cash messages, and the six-digit ISO 8583
    /// field 3 values.
    /// </summary>
    public static class ProcessingCodeConstants
    {
        /// <summary>
        /// PC0 to PC9 are consecutive. The sequence then jumps to 13, 14 and 15, so 10, 11 and 12
        /// have no constant.
        /// </summary>
        public const int PC0 = 0;
        public const int PC1 = 1;
        public const int PC2 = 2;
        public const int PC3 = 3;
        public const int PC4 = 4;
        public const int PC5 = 5;
        public const int PC6 = 6;
        public const int PC7 = 7;
        public const int PC8 = 8;
        public const int PC9 = 9;
        public const int PC13 = 13;
        public const int PC14 = 14;
        public const int PC15 = 15;
        /// <summary>
        /// Leading zeros make up part of each code, so these stay strings. Parsing "002000" as an
        /// int gives 2000 and loses the six-digit width.
        /// </summary>
        public const string PC000000 = "000000";
        public const string PC002000 = "002000";
        public const string PC020000 = "020000";
        public const string PC200000 = "200000";
        public const string PC200100 = "200100";
        public const string PC200200 = "200200";
        public const string PC200300 = "200300";
        public const string PC280000 = "280000";
        public const string PC300000 = "300000";
        public const string PC970000 = "970000";

        // EBS processing codes
        public const string Purchase = "000000";
        public const string CashOut = "010000";
        public const string Void = "020000";
        public const string PurchaseWithCashBack = "090000";
        public const string Refund = "200000";
        public const string MoneyDeposit = "210000";
        public const string BillInquiry = "330000";
        public const string MiniStatement = "380000";
        public const string AccountTransfer = "400000";
        public const string CardTransfer = "401000";
        public const string CardLessTransfer = "410000";
        public const string CardLessReceive = "420000";
        public const string BillPayment = "500000";
        public const string PinChange = "900000";
        public const string WorkingKey = "920000";
        public const string Echo = "990000";
        /// <summary>
        /// Batch has the same value as WorkingKey, so the code 920000 on its own cannot tell the
        /// two apart.
        /// </summary>
        public const string Batch = "920000";
        public const string BatchAfterUpload = "960000";
    }
}
