// Stands in for the Braronia tokenization host: serves POST <prefix>Merchant/Create over HTTP; a merchant (MID) is
// created once, with an id, operator id and keys of its own; a second create of the same MID is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.BraroniaTokenization
{
    public class BraroniaHost : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8093/braronia/";

        private readonly Dictionary<string, JObject> merchants = new Dictionary<string, JObject>();

        public BraroniaHost(string prefix)
            : base(prefix)
        {
        }

        /// <summary>The merchants created so far, by MID, as the host answered them.</summary>
        public IReadOnlyDictionary<string, JObject> Merchants => merchants;

        public static BraroniaHost Start(string prefix = DefaultPrefix)
        {
            var host = new BraroniaHost(prefix);
            host.Listen("Braronia accept");
            return host;
        }

        protected override void Serve(HttpListenerContext context)
        {
            int status = 200;
            object answer;
            try
            {
                string path = context.Request.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length).Trim('/');
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                if (context.Request.HttpMethod != "POST" || !string.Equals(path, "Merchant/Create", StringComparison.OrdinalIgnoreCase))
                {
                    status = 404;
                    answer = new { Success = false, Message = "Unknown service " + path };
                }
                else
                {
                    answer = CreateMerchant(JObject.Parse(body));
                }
            }
            catch (JsonException ex)
            {
                status = 400;
                answer = new { Success = false, Message = ex.Message };
            }
            Console.WriteLine("Braronia {0} {1}: {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, status);
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object CreateMerchant(JObject request)
        {
            string mid = (string)request["MID"];
            if (string.IsNullOrWhiteSpace(mid) || string.IsNullOrWhiteSpace((string)request["TID"]) || string.IsNullOrWhiteSpace((string)request["GtSecretKey"]))
                return new { Success = false, Message = "MID, TID and GtSecretKey are required.", ErrorDescription = "InvalidRequest" };
            lock (merchants)
            {
                if (merchants.ContainsKey(mid))
                    return new { Success = false, Message = "Merchant " + mid + " already exists.", ErrorDescription = "Duplicate" };
                var merchant = new JObject
                {
                    ["Success"] = true,
                    ["Message"] = "Created",
                    ["Id"] = merchants.Count + 1,
                    ["OperatorId"] = "OP" + mid,
                    ["SecretKey"] = Guid.NewGuid().ToString("N"),
                    ["ApiKey"] = Guid.NewGuid().ToString("N"),
                    ["Name"] = request["Name"],
                    ["TID"] = request["TID"],
                    ["Currency"] = request["Currency"]
                };
                merchants[mid] = merchant;
                return merchant;
            }
        }
    }
}
