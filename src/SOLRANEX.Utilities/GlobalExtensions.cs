using System.Net;
using System.Text.RegularExpressions;

namespace SOLRANEX.Utilities
{
    public static class GlobalExtensions
    {
        /// <summary>The text of a value that may hold HTML: tags removed, entities decoded.</summary>
        public static string RemoveHtmlTags(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // Tags are removed before decoding, so "&lt;b&gt;" survives as the text "<b>". Null
            // and empty come back as given.
            return WebUtility.HtmlDecode(Regex.Replace(value, "<[^>]*>", string.Empty));
        }
    }
}
