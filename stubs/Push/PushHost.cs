// Stands in for the push service: takes notices posted as {"to": token, "notification": {...}, "data": {...}} with the
// server's key, writes each to the outbox ({"Time":...,"To":...,"Notification":{...},"Data":{...}}) and answers as the
// service does: {"multicast_id":..,"success":1,"failure":0,"results":[{"message_id":..}]}; a notice without a token
// fails (error MissingRegistration), a wrong key gets 401.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.Push
{
    public class PushHost : HttpStubHost
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly string serverKey;
        private readonly object writeLock = new object();
        private long lastMessageId;

        public PushHost(string prefix, string outboxFile, string serverKey)
            : base(prefix)
        {
            OutboxFile = Path.GetFullPath(outboxFile);
            Directory.CreateDirectory(Path.GetDirectoryName(OutboxFile));
            this.serverKey = serverKey;
        }

        /// <summary>The full path of the file every notice taken is appended to.</summary>
        public string OutboxFile { get; }

        public void Start()
        {
            Listen("Push accept");
        }

        protected override void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Utf8))
                    body = reader.ReadToEnd();

                int statusCode = 200;
                string answer;
                if (!string.Equals(context.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase))
                {
                    statusCode = 405;
                    answer = "{\"error\":\"The push service takes POST.\"}";
                }
                else if (context.Request.Headers["Authorization"] != "key=" + serverKey)
                {
                    statusCode = 401;
                    answer = "{\"error\":\"Unauthorized: wrong server key.\"}";
                }
                else
                {
                    answer = Take(JObject.Parse(body)).ToString(Formatting.None);
                }

                var bytes = Utf8.GetBytes(answer);
                response.StatusCode = statusCode;
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Push stand-in: {0}", ex);
                try { response.StatusCode = 400; } catch (InvalidOperationException) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        private JObject Take(JObject notice)
        {
            // Only "to" is read, so a notice addressed through registration_ids is answered
            // MissingRegistration here, and any token that is not blank is accepted; the real
            // service sends to each id in that list and answers InvalidRegistration or
            // NotRegistered for unknown tokens.
            var token = (string)notice["to"];
            long multicastId = Interlocked.Increment(ref lastMessageId);
            if (string.IsNullOrWhiteSpace(token))
            {
                return new JObject(new JProperty("multicast_id", multicastId), new JProperty("success", 0), new JProperty("failure", 1),
                    new JProperty("results", new JArray(new JObject(new JProperty("error", "MissingRegistration")))));
            }

            var line = new JObject(new JProperty("Time", DateTime.Now), new JProperty("To", token),
                new JProperty("Notification", notice["notification"]), new JProperty("Data", notice["data"]));
            lock (writeLock)
                File.AppendAllText(OutboxFile, line.ToString(Formatting.None) + "\n", Utf8);
            // The answer leaves out the canonical_ids count that the real service's answer
            // carries.
            return new JObject(new JProperty("multicast_id", multicastId), new JProperty("success", 1), new JProperty("failure", 0),
                new JProperty("results", new JArray(new JObject(new JProperty("message_id", "0:" + multicastId)))));
        }
    }
}
