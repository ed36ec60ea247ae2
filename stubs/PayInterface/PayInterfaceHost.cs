// Stands in for the PayInterface payment page: serves POST <prefix>CheckStatus over HTTP, the middleware's word that a QR
// order the page shows was paid. A request signed with the key given at start (hmac: HMAC-SHA256 over OrderKey and
// TxnDateTime, sorted, as name=value&...) is answered Success (the page would tell its customer that the order was paid);
// an unsigned or wrongly signed one is refused. Each request becomes one JSON line in the journal.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.PayInterface
{
    public class PayInterfaceHost : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8103/payinterface/";
        public const string DefaultSecretKey = "S0lr4n3x-PAYINTER-s3cr3t";

        private readonly string secretKey;
        private readonly string journalFile;

        private PayInterfaceHost(string prefix, string secretKey, string journalFile)
            : base(prefix)
        {
            this.secretKey = secretKey;
            this.journalFile = Path.GetFullPath(journalFile);
            Directory.CreateDirectory(Path.GetDirectoryName(this.journalFile));
        }

        public static PayInterfaceHost Start(string prefix, string secretKey, string journalFile)
        {
            var host = new PayInterfaceHost(prefix, secretKey, journalFile);
            host.Listen("PayInterface accept");
            return host;
        }

        protected override void Serve(HttpListenerContext context)
        {
            int status = 200;
            object answer;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            try
            {
                string path = context.Request.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length).Trim('/');
                if (context.Request.HttpMethod != "POST" || !string.Equals(path, "CheckStatus", StringComparison.OrdinalIgnoreCase))
                {
                    status = 404;
                    answer = new { Success = false, Message = "Unknown service " + path };
                }
                else
                {
                    answer = CheckStatus(JObject.Parse(body));
                }
            }
            catch (JsonException ex)
            {
                status = 400;
                answer = new { Success = false, Message = ex.Message };
            }
            lock (listener)
                File.AppendAllText(journalFile, JsonConvert.SerializeObject(new { Time = DateTime.Now, Path = context.Request.Url.AbsolutePath, Body = body, Answer = answer }) + "\n");
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object CheckStatus(JObject request)
        {
            string orderKey = (string)request["OrderKey"], time = (string)request["TxnDateTime"];
            string expected;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
                expected = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes("OrderKey=" + orderKey + "&TxnDateTime=" + time))).Replace("-", string.Empty);
            if (string.IsNullOrEmpty(orderKey) || !string.Equals(expected, (string)request["hmac"], StringComparison.OrdinalIgnoreCase))
                return new { Success = false, Message = "Invalid hmac." };
            return new { Success = true, Message = "Order " + orderKey + " checked." };
        }
    }
}
