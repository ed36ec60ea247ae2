// Stands in for the PWMS wallet host: what it answers a request with, an HTTP status and a JSON body.
namespace Stubs.Pwms
{
    public class PwmsAnswer
    {
        public PwmsAnswer(int statusCode, string json)
        {
            StatusCode = statusCode;
            Json = json;
        }

        public int StatusCode { get; }
        public string Json { get; }
    }
}
