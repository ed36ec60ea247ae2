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
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
