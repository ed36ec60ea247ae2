/*
 * XmlSerializer shape whose unnamed XmlRoot and XmlElement attributes take the class and property
 * names.
 */
namespace Framework.Definitions.SMS
{
    using System.Xml.Serialization;

    [XmlRoot]
    public class SubmitSMSResponse
    {
        [XmlElement]
        public string SMSStatus { get; set; }

        [XmlElement]
        public string ResultStatus { get; set; }
    }
}
