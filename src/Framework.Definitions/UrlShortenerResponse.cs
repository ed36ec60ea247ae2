/*
 * Plain response holding a short URL string and a short token string.
 */
using System;

namespace Framework.Definitions
{
    public class UrlShortenerResponse
    {
        public String ShortUrl { get; set; }

        public String ShortToken { get; set; }
    }
}
