// Stands in for the mVisa switch: the small control over HTTP that tells it what to send. POST <prefix>payment with
// {"MerchantPan","Amount" (minor units),"Currency","PayerCard","PayerName","OrderId","Rrn"} sends a P2M payment;
// POST <prefix>reversal or <prefix>advice with {"Rrn"} sends the reversal or advice of a payment it sent; each answers
// {"Answered":true|false,"Fields":{...}} with the middleware's reply. GET <prefix>status answers {"Connected","SignedOn"}.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Http;

namespace Stubs.Mvisa
{
    public class MvisaControl : HttpStubHost
    {
        private readonly MvisaSwitch mvisaSwitch;

        public MvisaControl(string prefix, MvisaSwitch mvisaSwitch)
            : base(prefix)
        {
            this.mvisaSwitch = mvisaSwitch;
        }

        public void Start()
        {
            Listen("mVisa control");
        }

        protected override void Serve(HttpListenerContext context)
        {
            int status = 200;
            object answer;
            try
            {
                string path = context.Request.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length).Trim('/').ToLowerInvariant();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                switch (path)
                {
                    case "payment":
                        answer = Reply(mvisaSwitch.SendPayment((string)request["MerchantPan"], (long)request["Amount"], (string)request["Currency"] ?? "818",
                            (string)request["PayerCard"], (string)request["PayerName"], (string)request["OrderId"], (string)request["Rrn"]));
                        break;
                    case "reversal":
                        answer = Reply(mvisaSwitch.SendReversal((string)request["Rrn"]));
                        break;
                    case "advice":
                        answer = Reply(mvisaSwitch.SendAdvice((string)request["Rrn"]));
                        break;
                    case "status":
                        answer = new { Connected = mvisaSwitch.IsConnected, SignedOn = mvisaSwitch.IsSignedOn };
                        break;
                    default:
                        status = 404;
                        answer = new { Message = "Unknown call " + path };
                        break;
                }
            }
            catch (Exception ex) when (ex is JsonException || ex is ArgumentException || ex is InvalidOperationException || ex is InvalidCastException)
            {
                status = 400;
                answer = new { Message = ex.Message };
            }
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static object Reply(System.Collections.Generic.SortedDictionary<int, string> fields)
        {
            return new { Answered = fields != null, Fields = fields };
        }
    }
}
