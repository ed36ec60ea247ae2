/*
 * Plain request holding a long URL string and a domain string.
 */
using System;

namespace Framework.Definitions
{
    public class UrlShortenerRequest
    {
        public String longUrl { get; set; }
        public String Domain { get; set; }
    }
}
