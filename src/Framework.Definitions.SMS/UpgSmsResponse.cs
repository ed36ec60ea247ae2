/*
 * XML root element with one SendResult child, both named after their members.
 */
namespace Framework.Definitions.SMS
{
    using System.Xml.Serialization;

    [XmlRoot]
    public class UpgSmsResponse
    {
        [XmlElement]
        public string SendResult { get; set; }
    }
}
