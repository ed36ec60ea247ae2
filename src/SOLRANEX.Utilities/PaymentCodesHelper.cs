namespace SOLRANEX.Utilities
{
    public static class PaymentCodesHelper
    {
        /// <summary>
        /// The meaning of a 3-D Secure verification status: a card's enrolment (VERes) or its holder's authentication
        /// (PaRes), as the gateways answer it in one letter.
        /// </summary>
        public static string GetVerStatusDescription(this string status)
        {
            // Null, blank and lower-case statuses are folded first, so " y" and "Y" read alike and
            // null lands on the empty case.
            switch ((status ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "Y":
                    return "Cardholder authenticated";
                case "A":
                    return "Authentication attempted";
                case "N":
                    return "Cardholder not authenticated";
                case "U":
                    return "Authentication unavailable";
                case "E":
                    return "Authentication error";
                case "":
                    return "No 3-D Secure status";
                default:
                    // The status is echoed back as given, before trimming or upper-casing.
                    return "Unknown 3-D Secure status " + status;
            }
        }
    }
}
