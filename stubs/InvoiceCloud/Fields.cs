// Stands in for the Invoice Cloud platform: reading the members of a JSON request as the program's messages write them.
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Stubs.InvoiceCloud
{
    public static class Fields
    {
        public static string Text(JObject request, string name)
        {
            JToken token = request[name];
            if (token == null || token.Type == JTokenType.Null)
                return null;
            if (token.Type == JTokenType.Float || token.Type == JTokenType.Integer)
                return token.Value<decimal>().ToString("0.##########", CultureInfo.InvariantCulture);
            return token.ToString();
        }

        public static decimal Number(JObject request, string name)
        {
            decimal.TryParse(Text(request, name), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal value);
            return value;
        }

        public static long Whole(JObject request, string name)
        {
            return (long)Number(request, name);
        }

        public static bool Flag(JObject request, string name)
        {
            JToken token = request[name];
            return token != null && token.Type == JTokenType.Boolean && token.Value<bool>();
        }

        public static DateTime? Date(JObject request, string name)
        {
            string text = Text(request, name);
            string[] formats = { "yyyy/MM/dd", "yyyy-MM-dd", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyMMddHHmmss", "dd/MM/yyyy" };
            if (DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exact))
                return exact;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime any))
                return any;
            return null;
        }

        /// <summary>The end of a date range: a date without a time of day takes in that whole day.</summary>
        public static DateTime? DateTo(JObject request, string name)
        {
            DateTime? to = Date(request, name);
            return to.HasValue && to.Value.TimeOfDay == TimeSpan.Zero ? to.Value.AddDays(1).AddTicks(-1) : to;
        }

        /// <summary>The request's page of the items: CurrentPage from 1, PageSize 0 for all.</summary>
        public static System.Collections.Generic.IEnumerable<T> Page<T>(System.Collections.Generic.IEnumerable<T> items, JObject request)
        {
            int size = (int)Whole(request, "PageSize");
            if (size <= 0)
                return items;
            int page = Math.Max(1, (int)Whole(request, "CurrentPage"));
            return System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(items, (page - 1) * size), size);
        }

        /// <summary>Two merchant ids name the same merchant: compared as numbers where both are numbers.</summary>
        public static bool SameId(string a, string b)
        {
            if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal x) && decimal.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal y))
                return x == y;
            return string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
