/*
 * Computes an HMAC-SHA256 over request text and builds that text through SecureHashGenerator. The
 * generator sorts the fields by ordinal name and joins the name=value pairs with '&'.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using SOLRANEX.Utilities;

namespace SOLRANEX.Security
{
    public static class SecureHash
    {
        /// <summary>
        /// HMAC-SHA256 of the data with the secret key (UTF-8), as upper-case hex.
        /// </summary>
        public static string GenerateSecureHash(string data, string secretKey)
        {
            // A null key or null data is hashed as an empty string, so null and "" give the same
            // hash.
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey ?? string.Empty)))
                return HexConverter.ByteArrayToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data ?? string.Empty)));
        }

        public static string ComposeData(Dictionary<string, string> data)
        {
            return SecureHashGenerator.ComposeData(data);
        }
    }
}
