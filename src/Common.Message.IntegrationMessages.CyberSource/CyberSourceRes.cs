/*
 * Base for several response types, adding raw response text, client reference values, a
 * transaction type, an optional HTTP status and a URL; ToString returns Json.NET output of the
 * runtime object.
 */
using System.Net;

using Common.Constants;

using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.CyberSource
{
    public class CyberSourceRes : ExternalResponseBase
    {
        public string Response { get; set; }
        public string ClientReferenceCode { get; set; }
        public string ClientReferenceTransactionId { get; set; }
        public CyberSourceConstants.TrasnactionType CyberSourceTxnTypeId { get; set; }
        /// <summary>
        /// Nullable, so null can stand for no status code at all.
        /// </summary>
        public HttpStatusCode? ResponseCode { get; set; }
        public string URL { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
