// Stands in for the MPGS gateway: listens over HTTP. The REST API is under api/rest/version/{v}/merchant/{merchant}/
// (Basic authentication: user merchant.{merchant}, the password given at start), its request a JSON body; each operation
// is answered at its own address, others refused: POST session (checkout sessions), PUT 3DSecureId/{id} (enrolment
// checks), POST 3DSecureId/{id} (PaRes processing), PUT order/{order}/transaction/{transaction} (payments). The ACS
// is at acs/{3-D Secure id} and answers PaRes=...&MD=... (form encoded).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.Mpgs
{
    /// <summary>
    /// Routes each request by its path: API calls must carry matching Basic credentials and an
    /// apiOperation allowed for that method and address before Gateway.Handle answers them. ACS
    /// calls return a PaRes for a known 3-D Secure id. Anything else gets 404.
    /// </summary>
    public class MpgsHost : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8099/";
        public const string DefaultPassword = "mpgs-s3cr3t";
        /// <summary>The total that payments of one card may reach, in the currency's unit.</summary>
        public const decimal DefaultCardLimit = 10000m;

        private static readonly Regex ApiPath = new Regex(@"/api/rest/version/[^/]+/merchant/([^/]+)/(.*)$");
        private static readonly Regex SecureIdPath = new Regex(@"^3DSecureId/([^/]+)$");
        private static readonly Regex TransactionPath = new Regex(@"^order/[^/]+/transaction/[^/]+$");
        private readonly string password;

        private MpgsHost(string prefix, string password, decimal cardLimit)
            : base(prefix)
        {
            this.password = password;
            Gateway = new Gateway(Prefix + "acs/", cardLimit);
        }

        public Gateway Gateway { get; }

        /// <summary>The API requests answered, as "METHOD path".</summary>
        public ConcurrentQueue<string> Answered { get; } = new ConcurrentQueue<string>();

        public static MpgsHost Start(string prefix = DefaultPrefix, string password = DefaultPassword, decimal cardLimit = DefaultCardLimit)
        {
            var host = new MpgsHost(prefix, password, cardLimit);
            host.Listen("MPGS accept");
            return host;
        }

        protected override void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                int status = 200;
                string answer, type = "application/json; charset=utf-8";

                Match api = ApiPath.Match(path);
                int acs = path.IndexOf("/acs/", StringComparison.Ordinal);
                if (api.Success)
                {
                    if (!Authorized(context.Request, api.Groups[1].Value))
                    {
                        status = 401;
                        answer = "{\"result\":\"ERROR\",\"error\":{\"cause\":\"INVALID_REQUEST\",\"explanation\":\"Invalid credentials\"}}";
                    }
                    else
                    {
                        var request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                        string id, operation = (string)request["apiOperation"];
                        if (Array.IndexOf(OperationsAt(context.Request.HttpMethod, api.Groups[2].Value, out id), operation) < 0)
                        {
                            status = 400;
                            answer = "{\"result\":\"ERROR\",\"error\":{\"cause\":\"INVALID_REQUEST\",\"explanation\":\"apiOperation " + operation + " is not allowed at this address\"}}";
                        }
                        else
                        {
                            answer = Gateway.Handle(request, id).ToString(Formatting.None);
                            Answered.Enqueue(context.Request.HttpMethod + " " + path);
                        }
                    }
                }
                else if (acs >= 0)
                {
                    // The ACS here answers at once with a form-encoded PaRes, whatever the HTTP
                    // method and with no cardholder step, unlike a real issuer ACS, which puts an
                    // authentication page before the cardholder.
                    string id = path.Substring(acs + 5).Trim('/');
                    string paRes = Gateway.Authenticate(id);
                    status = paRes == null ? 404 : 200;
                    answer = paRes == null ? "unknown 3-D Secure id" : "PaRes=" + Uri.EscapeDataString(paRes) + "&MD=" + Uri.EscapeDataString(id);
                    type = "application/x-www-form-urlencoded";
                }
                else
                {
                    status = 404;
                    answer = "{\"result\":\"ERROR\"}";
                }
                Console.WriteLine("MPGS {0} {1}: {2}", context.Request.HttpMethod, path, status);

                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                response.StatusCode = status;
                response.ContentType = type;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("MPGS stand-in: {0}", ex.Message);
                try { response.StatusCode = 400; } catch (InvalidOperationException) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>The operations an API address takes with a method; <paramref name="id"/> is its 3-D Secure id, if any.</summary>
        private static string[] OperationsAt(string method, string resource, out string id)
        {
            Match secureId = SecureIdPath.Match(resource);
            id = secureId.Success ? secureId.Groups[1].Value : null;
            if (method == "POST")
                return resource == "session" ? new[] { "CREATE_CHECKOUT_SESSION" } : secureId.Success ? new[] { "PROCESS_ACS_RESULT" } : new string[0];
            if (method == "PUT")
                return secureId.Success ? new[] { "CHECK_3DS_ENROLLMENT" } : TransactionPath.IsMatch(resource) ? new[] { "PAY", "AUTHORIZE" } : new string[0];
            return new string[0];
        }

        private bool Authorized(HttpListenerRequest request, string merchant)
        {
            string header = request.Headers["Authorization"] ?? string.Empty;
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            string credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            return credentials == "merchant." + merchant + ":" + password;
        }
    }
}
