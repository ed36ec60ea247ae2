/*
 * Plain response shape with text, url, content, status code, history and headers strings, plus a
 * nested Request that holds only a headers string.
 */
namespace Framework.Definitions.SMS
{
    public class NPGSMSRes
    {
        public string text { get; set; }
        public string url { get; set; }
        public string content { get; set; }
        public string status_code { get; set; }
        public string[] history { get; set; }
        public string headers { get; set; }
        public Request request { get; set; }
    }

    public class Request
    {
        public string headers { get; set; }
    }

}
