using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.Security
{
    public static class SecureHashGenerator
    {
        /// <summary>
        /// The text a secure hash is computed over: the fields sorted by name, as name=value joined with '&amp;'.
        /// </summary>
        public static string ComposeData(Dictionary<string, string> data)
        {
            return string.Join("&", data.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }
    }
}
