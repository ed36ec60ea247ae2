namespace SOLRANEX.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// A value as one field of a comma-separated export line: quoted, with its quotes doubled, where it holds a
        /// comma, a quote or a line break; empty for null.
        /// </summary>
        public static string UnicodeSpecialCharacters(this string value)
        {
            // Null and empty values both give an empty field, never null.
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            // Example: a,b becomes "a,b" and a"b becomes "a""b".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>A card number with all but its first six and last four digits hidden.</summary>
        public static string MaskCard(this string pan)
        {
            // Null, empty and numbers of ten characters or fewer come back unchanged, because
            // nothing would be left to hide.
            if (string.IsNullOrEmpty(pan) || pan.Length <= 10)
                return pan;
            // Example: a 16-digit number keeps its first 6 and last 4 digits, with 6 asterisks
            // between them.
            return pan.Substring(0, 6) + new string('*', pan.Length - 10) + pan.Substring(pan.Length - 4);
        }

        /// <summary>Whether a card number is a Mastercard one (51-55, 2221-2720).</summary>
        public static bool IsMasterCard(this string pan)
        {
            if (string.IsNullOrEmpty(pan) || pan.Length < 4)
                return false;
            // Throws FormatException when the first four characters are not digits.
            int two = int.Parse(pan.Substring(0, 2)), four = int.Parse(pan.Substring(0, 4));
            return (two >= 51 && two <= 55) || (four >= 2221 && four <= 2720);
        }

        /// <summary>The value padded on the left to exactly the given length, or its last characters where it is longer.</summary>
        public static string PadLeftExact(this string value, int length, char padding)
        {
            value = (value ?? string.Empty).PadLeft(length, padding);
            // Example: ("12345", 3, '0') gives "345" and ("7", 3, '0') gives "007". Null gives a
            // string of padding only.
            return value.Substring(value.Length - length);
        }

        /// <summary>The member of the enum that the text names (case ignored); the enum's default where it names none.</summary>
        public static T ToEnum<T>(this string value) where T : struct
        {
            T result;
            // Numeric text also parses, even to a value that has no named member. Null gives the
            // default.
            return System.Enum.TryParse(value, true, out result) ? result : default(T);
        }
    }
}
