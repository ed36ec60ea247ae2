// Stands in for the PWMS wallet host: listens over HTTP, journals every request and hands it to PwmsService.
using System;
using System.IO;
using System.Net;
using System.Text;
using Stubs.Http;

namespace Stubs.Pwms
{
    public class PwmsHost : HttpStubHost
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly Journal journal;
        private readonly PwmsService service;

        public PwmsHost(string prefix, string journalFile, string secretKey)
            : base(prefix)
        {
            journal = new Journal(journalFile);
            service = new PwmsService(secretKey);
        }

        /// <summary>The full path of the file every received request is appended to.</summary>
        public string JournalFile => journal.File;

        /// <summary>The maintenance and settlement mode the host keeps per bank.</summary>
        public SystemModes Modes => service.Modes;

        /// <summary>The mobile wallets the host knows.</summary>
        public Wallets Wallets => service.Wallets;

        /// <summary>The merchant transfers started at the host.</summary>
        public TransferActions Transfers => service.Transfers;

        public void Start()
        {
            Listen("PWMS accept");
        }

        protected override void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Utf8))
                    body = reader.ReadToEnd();

                string action = PwmsService.ActionName(ActionSegment(request.Url));
                journal.Append(action, body);

                bool arabic = (request.Headers["Accept-Language"] ?? string.Empty).Trim()
                    .StartsWith("ar", StringComparison.OrdinalIgnoreCase);
                var answer = service.Handle(request.HttpMethod, action, body, arabic);
                Console.WriteLine("PWMS {0} {1}: {2}", request.HttpMethod, action, answer.StatusCode);

                var bytes = Utf8.GetBytes(answer.Json);
                response.StatusCode = answer.StatusCode;
                response.ContentType = "application/json; charset=utf-8";
                response.Headers["Content-Language"] = arabic ? "ar" : "en";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("PWMS stand-in: {0}", ex);
                try { response.StatusCode = 500; } catch (InvalidOperationException) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>The part of the address after the prefix: the action's name.</summary>
        private string ActionSegment(Uri url)
        {
            string basePath = new Uri(Prefix).AbsolutePath;
            string path = url.AbsolutePath;
            if (path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                path = path.Substring(basePath.Length);
            return Uri.UnescapeDataString(path.Trim('/'));
        }
    }
}
