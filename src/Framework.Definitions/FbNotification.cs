/*
 * Plain classes for a notification request: a target string, a content-available flag and a
 * priority, a Notification with body, title, sound and priority, and a Data payload with an id,
 * text fields, a reference number and transaction type fields.
 */
namespace Framework.Definitions
{
    public class FbNotificationRequest
    {
        public Notification notification { get; set; }
        public Data data { get; set; }
        public string to { get; set; }
        public bool content_available { get; set; }
        public string priority { get; set; }
    }

    public class Notification
    {
        public string body { get; set; }
        public string title { get; set; }
        public string sound { get; set; }
        public string priority { get; set; }
    }

    /// <summary>
    /// This is Framework.Definitions.Data, a type separate from the SMS namespace's Data; code
    /// inside Framework.Definitions.SMS resolves the simple name to the SMS one instead.
    /// </summary>
    public class Data
    {
        public long id { get; set; }
        public string data { get; set; }
        public string body { get; set; }
        public string title { get; set; }
        public string paytext { get; set; }
        public string referencenumber { get; set; }

        public string TransactionTypeId { get; set; }

        public string TransactionTypeName { get; set; }
    }
}
