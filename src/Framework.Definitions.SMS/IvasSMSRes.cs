/*
 * Plain class holding an integer code and a message string, with no serialization attributes.
 */
namespace Framework.Definitions.SMS
{
    public class IvasSMSRes
    {
        public int code { get; set; }
        public string message { get; set; }

    }
}
