// Stands in for the tokenization host: serves POST <prefix>CreatePaymentToken over HTTP. A request signed with the key given
// at start (SecureHash: HMAC-SHA256 over DateTimeLocalTrxn and MessageTypeID, sorted, as name=value&...) with a card
// number gets the card's token (a new one for a card it has not seen, the same one again for a card it has): Success 0
// and TokenPostFix; a wrongly signed one or one without a card is refused (Success 1). Each request becomes one JSON line
// in the journal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.Tokenization
{
    public class TokenizationHost : HttpStubHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:8104/tokenization/";
        public const string DefaultSecretKey = "B7E151628AED2A6ABF7158809CF4F3C7";

        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly string secretKey;
        private readonly string journalFile;

        private TokenizationHost(string prefix, string secretKey, string journalFile)
            : base(prefix)
        {
            this.secretKey = secretKey;
            this.journalFile = Path.GetFullPath(journalFile);
            Directory.CreateDirectory(Path.GetDirectoryName(this.journalFile));
        }

        /// <summary>The token of a card, or null where the host made none.</summary>
        public string TokenOf(string cardNumber)
        {
            lock (tokens)
                return tokens.TryGetValue(cardNumber, out string token) ? token : null;
        }

        public static TokenizationHost Start(string prefix, string secretKey, string journalFile)
        {
            var host = new TokenizationHost(prefix, secretKey, journalFile);
            host.Listen("Tokenization accept");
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
                if (context.Request.HttpMethod != "POST" || !string.Equals(path, "CreatePaymentToken", StringComparison.OrdinalIgnoreCase))
                {
                    status = 404;
                    answer = new { Success = 1, Message = "Unknown service " + path };
                }
                else
                {
                    answer = CreatePaymentToken(JObject.Parse(body));
                }
            }
            catch (JsonException ex)
            {
                status = 400;
                answer = new { Success = 1, Message = ex.Message };
            }
            lock (listener)
                File.AppendAllText(journalFile, JsonConvert.SerializeObject(new { Time = DateTime.Now, Path = context.Request.Url.AbsolutePath, Body = body, Answer = answer }) + "\n");
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object CreatePaymentToken(JObject request)
        {
            string card = (string)request["CardNumber"];
            string data = "DateTimeLocalTrxn=" + (string)request["DateTimeLocalTrxn"] + "&MessageTypeID=" + (string)request["MessageTypeID"];
            string expected;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
                expected = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", string.Empty);
            if (!string.Equals(expected, (string)request["SecureHash"], StringComparison.OrdinalIgnoreCase))
                return new { Success = 1, Message = "Invalid secure hash." };
            if (string.IsNullOrWhiteSpace(card))
                return new { Success = 1, Message = "A card number is required." };
            lock (tokens)
            {
                if (!tokens.TryGetValue(card, out string token))
                    tokens[card] = token = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
                return new { Success = 0, Message = "Token created.", TokenPostFix = token };
            }
        }
    }
}
