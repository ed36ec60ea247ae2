// Stands in for the Invoice Cloud platform: serves POST <prefix><Service> over HTTP (JSON); a request that carries an
// hmac is checked (HMAC-SHA256 with the secret key over TxnDateTime and the MerchantId, TerminalId and OrderId it names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.InvoiceCloud
{
    public class InvoiceCloudHost : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8094/invoicecloud/";

        /// <summary>The program's appSetting INVSecretKey: the key its requests' hmacs are made with.</summary>
        public const string DefaultSecretKey = "S0lr4n3x-INV-s3cr3t";

        private readonly string secretKey;

        public InvoiceCloudHost(string prefix, string secretKey)
            : base(prefix)
        {
            this.secretKey = secretKey;
            Orders = new OrderDesk(Prefix + "pay/");
        }

        /// <summary>The pay-link orders and their payments.</summary>
        public OrderDesk Orders { get; }

        /// <summary>The billers, their bills and the bills' payments.</summary>
        public BillDesk Bills { get; } = new BillDesk();

        public static InvoiceCloudHost Start(string prefix = DefaultPrefix, string secretKey = DefaultSecretKey)
        {
            var host = new InvoiceCloudHost(prefix, secretKey);
            host.Listen("Invoice Cloud accept");
            return host;
        }

        /// <summary>Answers one service by name, as the platform does over HTTP.</summary>
        public JObject Handle(string service, JObject request)
        {
            try
            {
                CheckHmac(request);
                JObject answer = Orders.Handle(service, request) ?? Bills.Handle(service, request);
                return answer ?? new JObject { ["Success"] = false, ["Message"] = "Unknown service " + service };
            }
            catch (Refusal refusal)
            {
                return new JObject { ["Success"] = false, ["Message"] = refusal.Message };
            }
        }

        private void CheckHmac(JObject request)
        {
            string hmac = Fields.Text(request, "hmac");
            if (string.IsNullOrEmpty(hmac))
                return;
            var fields = new SortedDictionary<string, string>(StringComparer.Ordinal) { ["TxnDateTime"] = Fields.Text(request, "TxnDateTime") };
            foreach (string name in new[] { "MerchantId", "TerminalId", "OrderId" })
            {
                string value = Fields.Text(request, name);
                if (value != null)
                    fields[name] = value;
            }
            string data = string.Join("&", fields.Select(f => f.Key + "=" + f.Value));
            using (var algorithm = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey ?? string.Empty)))
            {
                string expected = string.Concat(algorithm.ComputeHash(Encoding.UTF8.GetBytes(data)).Select(b => b.ToString("X2")));
                if (!string.Equals(expected, hmac, StringComparison.OrdinalIgnoreCase))
                    throw new Refusal("Invalid hmac.");
            }
        }

        protected override void Serve(HttpListenerContext context)
        {
            int status = 200;
            JObject answer;
            string service = context.Request.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length).Trim('/');
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                if (context.Request.HttpMethod != "POST")
                {
                    status = 405;
                    answer = new JObject { ["Success"] = false, ["Message"] = "POST only" };
                }
                else
                {
                    answer = Handle(service, JObject.Parse(body));
                }
            }
            catch (JsonException ex)
            {
                status = 400;
                answer = new JObject { ["Success"] = false, ["Message"] = ex.Message };
            }
            Console.WriteLine("Invoice Cloud {0}: {1} {2}", service, (bool?)answer["Success"], answer["Message"]);
            var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
