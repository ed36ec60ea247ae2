// Stands in for the AlleRio API: listens over HTTP; each action is the last part of the address, its request a JSON
// body; answers from AlleRioBook.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.AlleRio
{
    public class AlleRioHost : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8097/allerio/";

        private AlleRioHost(string prefix)
            : base(prefix)
        {
        }

        public AlleRioBook Book { get; } = new AlleRioBook();

        public static AlleRioHost Start(string prefix = DefaultPrefix)
        {
            var host = new AlleRioHost(prefix);
            host.Listen("AlleRio accept");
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
                string action = context.Request.Url.AbsolutePath.TrimEnd('/');
                action = action.Substring(action.LastIndexOf('/') + 1);
                var (status, answer) = Book.Handle(action, string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body));
                Console.WriteLine("AlleRio {0}: {1}", action, status);

                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                response.StatusCode = status;
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("AlleRio stand-in: {0}", ex.Message);
                try { response.StatusCode = 400; } catch (InvalidOperationException) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
