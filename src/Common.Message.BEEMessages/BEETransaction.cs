/*
 * Defines the request and response shapes for a transaction exchange, serialized as XML under the
 * type names Request and Response. The request's ToString builds a JSON tree and overwrites the
 * password value before rendering. The response's ToString falls back to the base text if JSON
 * serialization throws. InfoType lets the info element be written as a CDATA section and read back
 * from either CDATA or plain text.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Framework.Definitions;
using Common.Message.IntegrationMessages;

namespace Common.Message.BEEMessages
{
    [XmlType("Request")]
    [DataContract]
    public class BEETransactionReq : ExternalRequestBase
    {
        [DataMember]
        [XmlAttribute("version")]
        public String Version { get; set; }

        [DataMember]
        [XmlAttribute("action")]
        public String Action { get; set; }

        [DataMember]
        [XmlElement("login")]
        public string login { get; set; }

        [DataMember]
        [XmlElement("password")]
        public string password { get; set; }

        [DataMember]
        [XmlElement("terminal_id")]
        public string terminal_id { get; set; }

        [DataMember]
        [XmlElement("locale")]
        public string locale { get; set; }

        [DataMember]
        [XmlElement("data")]
        public Data data { get; set; }

        /// <summary>
        /// JObject.FromObject builds a JSON tree first, so the password entry can be replaced with
        /// **** before any text is produced. A null password is left as null. Formatting.None gives
        /// one line, for example {"login":"u","password":"****",...}.
        /// </summary>
        public override String ToString()
        {
            var json = Newtonsoft.Json.Linq.JObject.FromObject(this);
            if (password != null)
                json["password"] = "****";
            return json.ToString(Formatting.None);
        }

        public class Data
        {
            [DataMember]
            [XmlElement("serviceVersion")]
            public string serviceVersion { get; set; }

            [DataMember]
            [XmlElement("transactionId")]
            public string transactionId { get; set; }

            [DataMember]
            [XmlElement("serviceAccountId")]
            public string serviceAccountId { get; set; }

            [DataMember]
            [XmlElement("amount")]
            public string amount { get; set; }

            [DataMember]
            [XmlElement("totalAmount")]
            public string totalAmount { get; set; }

            [DataMember]
            [XmlElement("requestMap")]
            public requestMap requestMap{ get; set; }
        }

        /// <summary>
        /// Holds a single item, not a list, so requestMap carries only one key/value pair.
        /// </summary>
        public class requestMap
        {
            [DataMember]
            [XmlElement("item")]
            public item item { get; set; }
        }

        public class item
        {
            [DataMember]
            [XmlElement("key")]
            public string key { get; set; }

            [DataMember]
            [XmlElement("value")]
            public string value { get; set; }
        }
    }

    [XmlType("Response")]
    [DataContract]
    public class BEETransactionRes : ExternalResponseBase
    {
        [DataMember]
        [XmlElement("status")]
        public string status { get; set; }

        [DataMember]
        [XmlElement("statusText")]
        public string statusText { get; set; }

        [DataMember]
        [XmlElement("data")]
        public Data data { get; set; }

        /// <summary>
        /// Any exception from JsonConvert is swallowed and the base class's ToString is returned
        /// instead, so a serialization failure does not escape this call.
        /// </summary>
        public override String ToString()
        {
            try
            {
                return JsonConvert.SerializeObject(this);
            }
            catch
            {
                return base.ToString();
            }
        }

        public class Data
        {
            [DataMember]
            [XmlElement("transactionId")]
            public string transactionId { get; set; }

            [DataMember]
            [XmlElement("transactionStatus")]
            public string transactionStatus { get; set; }

            [DataMember]
            [XmlElement("dateTime")]
            public string dateTime { get; set; }

            [DataMember]
            [XmlElement("info")]
            public InfoType info { get; set; }

            [DataMember]
            [XmlElement("ccTransactionId")]
            public string ccTransactionId { get; set; }

            /// <summary>
            /// Content is the plain text that code uses. CDataContent is the XmlSerializer view of
            /// it, and XmlText makes that node array the element's inner content.
            /// </summary>
            public class InfoType
            {
                [XmlIgnore]
                public string Content { get; set; }
                [XmlText]
                public System.Xml.XmlNode[] CDataContent
                {
                    // Each read builds a new XmlDocument and wraps Content in one CDATA node. For
                    // example, Content "a<b" serializes as <info><![CDATA[a<b]]></info> with no
                    // escaping.
                    get
                    {
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        return new System.Xml.XmlNode[] { doc.CreateCDataSection(Content) };
                    }
                    // Null input clears Content, and an empty array leaves Content unchanged.
                    // Otherwise only the first node is read: its Data when it is a CDATA section,
                    // else its Value, so plain-text inner content also fills Content.
                    set
                    {
                        if (value == null)
                        {
                            Content = null;
                            return;
                        }
                        if (value.Length < 1)
                            return;

                        System.Xml.XmlNode node = value[0];
                        System.Xml.XmlCDataSection cdataSection = node as System.Xml.XmlCDataSection;
                        if (cdataSection != null)
                        {
                            Content = cdataSection.Data;
                            return;
                        }
                        Content = node.Value;
                    }
                }
            }
        }
    }
}
