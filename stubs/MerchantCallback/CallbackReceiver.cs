// Stands in for a merchant's notification address: takes any POST under its prefix over HTTP, answers 200, and journals
// it: one JSON line {"Time":...,"Path":...,"Body":...} per notification (the body parsed where it is JSON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.MerchantCallback
{
    public class CallbackReceiver : IDisposable
    {
        public const string DefaultPrefix = "http://127.0.0.1:8105/callback/";

        private readonly HttpListener listener = new HttpListener();
        private readonly List<JToken> received = new List<JToken>();
        private readonly string journalFile;
        private Thread acceptThread;
        private volatile bool stopping;

        private CallbackReceiver(string prefix, string journalFile)
        {
            Prefix = prefix.EndsWith("/", StringComparison.Ordinal) ? prefix : prefix + "/";
            listener.Prefixes.Add(Prefix);
            this.journalFile = Path.GetFullPath(journalFile);
            Directory.CreateDirectory(Path.GetDirectoryName(this.journalFile));
        }

        public string Prefix { get; }

        /// <summary>The notifications received so far, in order.</summary>
        public List<JToken> Received
        {
            get { lock (received) return new List<JToken>(received); }
        }

        public static CallbackReceiver Start(string prefix, string journalFile)
        {
            var receiver = new CallbackReceiver(prefix, journalFile);
            receiver.listener.Start();
            receiver.acceptThread = new Thread(receiver.AcceptLoop) { IsBackground = true, Name = "Callback accept" };
            receiver.acceptThread.Start();
            return receiver;
        }

        public void Dispose()
        {
            if (stopping)
                return;
            stopping = true;
            listener.Close();
            acceptThread?.Join(TimeSpan.FromSeconds(5));
        }

        private void AcceptLoop()
        {
            while (!stopping)
            {
                try
                {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
                catch (Exception) when (stopping)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                }
            }
        }

        private void Serve(HttpListenerContext context)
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
