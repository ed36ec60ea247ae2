/*
 * Defines the XML and data-contract shapes for a service-list exchange. BEEServicesListReq is
 * filled by the caller, and BEEServicesListRes is filled by deserializing the reply. The response
 * nests a Data block holding five wrapper objects, and each wrapper holds one list of leaf
 * records, so the object graph follows the XML element tree one class per level. Every leaf value
 * is a string, so any numeric or flag parsing falls to the code that reads these objects. Both
 * ToString overrides render JSON through Newtonsoft.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Framework.Definitions;
using Framework.Definitions.Cube;
using SOLRANEX.Utilities;

namespace Common.Message.BEEMessages
{
    /// <summary>
    /// XmlType renames the serialized type to Request. Version and Action are written as attributes
    /// on that element, and every member without an XmlElement becomes a child element named
    /// exactly as the property, for example &lt;terminal_id&gt; or &lt;data&gt;.
    /// </summary>
    [XmlType("Request")]
    [DataContract]
    public class BEEServicesListReq : CubeRequestBase
    {
        [DataMember]
        [XmlAttribute(AttributeName = "version")]
        public String Version { get; set; }

        [DataMember]
        [XmlAttribute(AttributeName = "action")]
        public string Action { get; set; }

        [DataMember]
        public String ProcessingCode { get; set; }

        [DataMember]
        public String CardAcceptorIDcode { get; set; }

        [DataMember]
        public string login { get; set; }

        [DataMember]
        public string password { get; set; }

        [DataMember]
        public string terminal_id { get; set; }

        [DataMember]
        public string locale { get; set; }

        [DataMember]
        public Data data { get; set; }

        [DataMember]
        public String CardAcceptorTerminalID { get; set; }

        [DataMember]
        public String DateTimeLocalTrxn { get; set; }

        [DataMember]
        public String Lng { get; set; }

        /// <summary>
        /// HostID is a non-nullable int, so it stays 0 when absent from input rather than becoming
        /// null.
        /// </summary>
        [DataMember]
        public int HostID { get; set; }

        [DataMember]
        public String MessageTypeID { get; set; }

        /// <summary>
        /// Serializes the whole request, nested data included, to a single JSON string.
        /// </summary>
        public override String ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public class Data
        {
            [DataMember]
            public string serviceVersion { get; set; }
        }
    }

    /// <summary>
    /// Root of the reply. Explicit XmlElement names map the lowerCamel XML tags to these members,
    /// while ListVersion has none and is matched by its own name.
    /// </summary>
    [XmlType("Response")]
    [DataContract]
    public class BEEServicesListRes : CubeResponseBase
    {
        /// <summary>
        /// This is a public field rather than a property. XmlSerializer and Newtonsoft both read
        /// and write public fields, so it still takes part in serialization like the properties
        /// around it.
        /// </summary>
        [DataMember]
        [XmlElement("info")]
        public string info;

        [DataMember]
        [XmlElement("status")]
        public string status{ get; set; }

        [DataMember]
        [XmlElement("statusText")]
        public string statusText { get; set; }

        [DataMember]
        [XmlElement("data")]
        public Data data { get; set; }

        [DataMember]
        [XmlElement("ActionCode")]
        public string ActionCode { set; get; }

        [DataMember]
        public string ListVersion { set; get; }

        /// <summary>
        /// Holds the reply payload. Each list member points to a wrapper class, so an absent
        /// element leaves that wrapper null rather than holding an empty list.
        /// </summary>
        public class Data
        {
            [DataMember]
            [XmlElement("info")]
            public string info;

            [DataMember]
            [XmlElement("serviceVersion")]
            public string serviceVersion { get; set; }

            [DataMember]
            [XmlElement("providerGroupList")]
            public providerGroupList providerGroupList { get; set; }

            [DataMember]
            [XmlElement("providerList")]
            public providerList providerList { get; set; }

            [DataMember]
            [XmlElement("serviceList")]
            public serviceList serviceList { get; set; }

            [DataMember]
            [XmlElement("serviceChargeList")]
            public serviceChargeList serviceChargeList { get; set; }

            [DataMember]
            [XmlElement("serviceInputParameterList")]
            public serviceInputParameterList serviceInputParameterList { get; set; }
        }

        /// <summary>
        /// XmlElement on a List makes XmlSerializer write each item as a repeated sibling element
        /// with no extra wrapper, so with this class the XML reads
        /// &lt;providerGroupList&gt;&lt;providerGroup&gt;…&lt;/providerGroup&gt;&lt;providerGroup&gt;…&lt;/providerGroup&gt;&lt;/providerGroupList&gt;.
        /// The same pattern holds for the other four list classes.
        /// </summary>
        public class providerGroupList
        {
            [DataMember]
            [XmlElement("providerGroup")]
            public List<providerGroup> providerGroup { get; set; }
        }

        public class providerGroup
        {
            [DataMember]
            [XmlElement("id")]
            public string id { get; set; }

            [DataMember]
            [XmlElement("name")]
            public string name { get; set; }
        }

        public class providerList
        {
            [DataMember]
            [XmlElement("provider")]
            public List<provider> provider { get; set; }
        }

        /// <summary>
        /// providerGroupId is a plain string copied from the reply, and nothing in these classes
        /// checks that it matches an id in providerGroupList.
        /// </summary>
        public class provider
        {
            [DataMember]
            [XmlElement("providerGroupId")]
            public string providerGroupId { get; set; }

            [DataMember]
            [XmlElement("id")]
            public string id { get; set; }

            [DataMember]
            [XmlElement("name")]
            public string name { get; set; }
        }

        public class serviceList
        {
            [DataMember]
            [XmlElement("service")]
            public List<service> service { get; set; }
        }

        /// <summary>
        /// serviceValue, minValue and maxValue are strings, so a value such as "10.50" must be
        /// parsed by the consumer before any range comparison.
        /// </summary>
        public class service
        {
            [DataMember]
            [XmlElement("providerId")]
            public string providerId { get; set; }

            [DataMember]
            [XmlElement("accountId")]
            public string accountId { get; set; }

            [DataMember]
            [XmlElement("name")]
            public string name { get; set; }

            [DataMember]
            [XmlElement("priceType")]
            public string priceType { get; set; }

            [DataMember]
            [XmlElement("serviceValue")]
            public string serviceValue { get; set; }

            [DataMember]
            [XmlElement("serviceValueList")]
            public string serviceValueList { get; set; }

            [DataMember]
            [XmlElement("minValue")]
            public string minValue { get; set; }

            [DataMember]
            [XmlElement("maxValue")]
            public string maxValue { get; set; }
        }

        public class serviceChargeList
        {
            [DataMember]
            [XmlElement("serviceCharge")]
            public List<serviceCharge> serviceCharge { get; set; }
        }

        /// <summary>
        /// fromValue, toValue and scValue stay raw strings, and no parsing or ordering between
        /// fromValue and toValue is enforced here.
        /// </summary>
        public class serviceCharge
        {
            [DataMember]
            [XmlElement("accountId")]
            public string accountId { get; set; }

            [DataMember]
            [XmlElement("fromValue")]
            public string fromValue { get; set; }

            [DataMember]
            [XmlElement("toValue")]
            public string toValue { get; set; }

            [DataMember]
            [XmlElement("scValue")]
            public string scValue { get; set; }

            [DataMember]
            [XmlElement("scValueType")]
            public string scValueType { get; set; }

            [DataMember]
            [XmlElement("slap")]
            public string slap { get; set; }
        }

        public class serviceInputParameterList
        {
            [DataMember]
            [XmlElement("serviceInputParameter")]
            public List<serviceInputParameter> serviceInputParameter { get; set; }
        }

        /// <summary>
        /// Describes one input field as raw strings. visible, required, isClientId, minLength and
        /// maxLength are not converted to bool or int, so text such as "true" or "5" must be parsed
        /// by the reader.
        /// </summary>
        public class serviceInputParameter
        {
            [DataMember]
            [XmlElement("serviceAccountId")]
            public string serviceAccountId { get; set; }

            [DataMember]
            [XmlElement("id")]
            public string id { get; set; }

            [DataMember]
            [XmlElement("name")]
            public string name { get; set; }

            [DataMember]
            [XmlElement("position")]
            public string position { get; set; }

            [DataMember]
            [XmlElement("visible")]
            public string visible { get; set; }

            [DataMember]
            [XmlElement("required")]
            public string required { get; set; }

            [DataMember]
            [XmlElement("type")]
            public string type { get; set; }

            [DataMember]
            [XmlElement("isClientId")]
            public string isClientId { get; set; }

            [DataMember]
            [XmlElement("defaultValue")]
            public string defaultValue{ get; set; }

            [DataMember]
            [XmlElement("minLength")]
            public string minLength { get; set; }

            [DataMember]
            [XmlElement("maxLength")]
            public string maxLength { get; set; }

            /// <summary>
            /// Renders only this one parameter as JSON, not the whole response.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

        }
    }
}
