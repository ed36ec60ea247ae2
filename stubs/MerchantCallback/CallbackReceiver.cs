// Stands in for a merchant's notification address: takes any POST under its prefix over HTTP, answers 200, and journals
// it: one JSON line {"Time":...,"Path":...,"Body":...} per notification (the body parsed where it is JSON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.MerchantCallback
{
    /// <summary>
    /// Stores and journals every request under its prefix, its body parsed as JSON where possible
    /// and kept as text otherwise, then answers {"Received":true}, with 405 instead of 200 for
    /// methods other than POST.
    /// </summary>
    public class CallbackReceiver : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8105/callback/";

        private readonly List<JToken> received = new List<JToken>();
        private readonly string journalFile;

        private CallbackReceiver(string prefix, string journalFile)
            : base(prefix)
        {
            this.journalFile = Path.GetFullPath(journalFile);
            Directory.CreateDirectory(Path.GetDirectoryName(this.journalFile));
        }

        /// <summary>The notifications received so far, in order.</summary>
        public List<JToken> Received
        {
            get { lock (received) return new List<JToken>(received); }
        }

        public static CallbackReceiver Start(string prefix, string journalFile)
        {
            var receiver = new CallbackReceiver(prefix, journalFile);
            receiver.Listen("Callback accept");
            return receiver;
        }

        protected override void Serve(HttpListenerContext context)
        {
            string text;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            JToken body;
            try
            {
                body = JToken.Parse(text);
            }
            catch (JsonException)
            {
                body = text;
            }
            lock (received)
            {
                received.Add(body);
                File.AppendAllText(journalFile, JsonConvert.SerializeObject(new { Time = DateTime.Now, Path = context.Request.Url.AbsolutePath, Body = body }) + "\n");
            }
            var bytes = Encoding.UTF8.GetBytes("{\"Received\":true}");
            context.Response.StatusCode = context.Request.HttpMethod == "POST" ? 200 : 405;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
