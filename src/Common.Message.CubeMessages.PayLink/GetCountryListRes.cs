/*
 * Response contract returning a list of CountryData entries, each with an id, ISO code, name and
 * phone code.
 */
using Common.Message.IntegrationMessages.Invoice;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetCountryListRes : PayLinkResponseBase
    {
        [DataMember]
        public List<CountryData> CountryList { get; set; }
    }
    /// <summary>
    /// CountryData has no DataContract or DataMember attributes, so its four public properties are
    /// serialized under the serializer's default rules.
    /// </summary>
    public class CountryData
    {
        public long Id { get; set; }
        public string Iso { get; set; }
        public string Name { get; set; }
        public string PhoneCode {get; set;}
     
    }
}
