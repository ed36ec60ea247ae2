using System;

namespace SOLRANEX.Utilities
{
    /// <summary>
    /// Amounts are stored in the smallest unit of their currency (piasters): 12.50 EGP is 1250 with 2 decimal places.
    /// </summary>
    public static class AmountConverter
    {
        public static decimal ConvertFromPiaster(decimal amount, int decimalFraction)
        {
            // 1250 with 2 places gives 12.50; with 0 places the amount is unchanged.
            return amount / (decimal)Math.Pow(10, decimalFraction);
        }

        public static decimal ConvertFromPiaster(decimal? amount, int decimalFraction)
        {
            // Null counts as zero.
            return ConvertFromPiaster(amount.GetValueOrDefault(), decimalFraction);
        }

        public static decimal ConvertToPiaster(decimal amount, int decimalFraction)
        {
            // Rounds half away from zero: 12.345 with 2 places is 1234.5, giving 1235.
            return Math.Round(amount * (decimal)Math.Pow(10, decimalFraction), 0, MidpointRounding.AwayFromZero);
        }

        public static decimal ConvertToPiaster(decimal? amount, int decimalFraction)
        {
            return ConvertToPiaster(amount.GetValueOrDefault(), decimalFraction);
        }

        /// <summary>The amount rounded up (away from zero) to the given decimal places.</summary>
        public static decimal RoundUp(decimal amount, int decimalPlaces)
        {
            decimal factor = (decimal)Math.Pow(10, decimalPlaces);
            // Ceiling is taken on the absolute value, so negatives move away from zero too: -1.231
            // at 2 places gives -1.24. Zero stays zero.
            return Math.Sign(amount) * Math.Ceiling(Math.Abs(amount) * factor) / factor;
        }

        /// <summary>The amount with two decimal places and no thousands separator ("1234.50").</summary>
        public static string FormatAmountWithoutComma(decimal amount)
        {
            return amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
