// Stands in for the PWMS wallet host: checks a request's SecureHash, made as the program makes it (SOLRANEX.Security):
// HMAC-SHA256 with the secret key (UTF-8) over the fields sorted by name and joined as name=value&..., upper-case hex.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Stubs.Pwms
{
    public class SecureHashCheck
    {
        private readonly string secretKey;

        public SecureHashCheck(string secretKey)
        {
            this.secretKey = secretKey ?? string.Empty;
        }

        public static string ComposeData(IDictionary<string, string> fields)
        {
            return string.Join("&", fields.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }

        public string Compute(IDictionary<string, string> fields)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
            {
                var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(ComposeData(fields)));
                var hex = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    hex.Append(b.ToString("X2"));
                return hex.ToString();
            }
        }

        /// <summary>Refuses the request unless <paramref name="secureHash"/> is the hash of <paramref name="fields"/>.</summary>
        public void Verify(string secureHash, IDictionary<string, string> fields)
        {
            if (string.IsNullOrEmpty(secureHash) || !string.Equals(secureHash, Compute(fields), StringComparison.OrdinalIgnoreCase))
                throw PwmsRefusal.InvalidSecureHash();
        }
    }
}
