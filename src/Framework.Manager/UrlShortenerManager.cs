using System;
using System.Net;
using Common.Constants;

namespace Framework.Manager
{
    /// <summary>
    /// Short links of receipts: the URL shortener at the configuration parameter UrlShortenerUrl gets the long URL (the
    /// body of a POST) and answers its short code; without a shortener, or when it fails, there is no short link.
    /// </summary>
    public static class UrlShortenerManager
    {
        public static string GetShortUrl(string longUrl)
        {
            string shortener = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UrlShortenerUrl);
            if (string.IsNullOrWhiteSpace(shortener))
                return null;
            try
            {
                using (var client = new WebClient())
                {
                    // The whole response body, trimmed, is taken as the short link. Any failure,
                    // including an error status that WebClient raises as WebException, is logged
                    // and gives null, so callers must handle null.
                    return client.UploadString(shortener, longUrl).Trim();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }
    }
}
