using Newtonsoft.Json;

namespace SOLRANEX.Utilities
{
    /// <summary>The text form of the messages that terminals exchange through the string (Secure*) methods: JSON.</summary>
    public static class Serlizer
    {
        public static string Serlize(object value)
        {
            // Uses Json.NET default settings, so members keep their declared names and null
            // members are written.
            return JsonConvert.SerializeObject(value);
        }

        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
