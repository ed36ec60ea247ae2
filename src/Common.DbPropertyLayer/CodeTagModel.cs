/*
 * Groups the data for a code tag in one object: merchant name and IDs, an ISOQR string, two
 * boolean flags, a template image, bank logo and format, and PoweredBy and WebSite text.
 */
namespace Common.DbPropertyLayer
{
    public class CodeTagModel
    {
        public string MerchantName { get; set; }

        public string MerchantId { get; set; }

        public string TahweelMerchantId { get; set; }

        public string mVisaMerchantId { get; set; }

        public string ISOQR { get; set; }

        public bool IsTahweel { get; set; }

        public bool IsmVisa { get; set; }

        public string pdfTemplateImg { get; set; }

        public string BankLogo { get; set; }

        public string BankLogoFormat { get; set; }

        public string PoweredBy { get; set; }

        public string WebSite { get; set; }

        /// <summary>
        /// TerminalID is a decimal, while every merchant ID here is a string.
        /// </summary>
        public decimal TerminalID { get; set; }

        /// <summary>
        /// Height and width are ints and default to 0 when unset.
        /// </summary>
        public int CodeTagQRHeight { get; set; }

        public int CodeTagQRWidth { get; set; }
    }
}
