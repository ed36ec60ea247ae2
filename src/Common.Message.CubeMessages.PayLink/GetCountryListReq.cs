/*
 * Request contract for the country list, carrying a single numeric Id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetCountryListReq : PayLinkRequestBase
    {
        [DataMember]
        public long Id { get; set; }
    }
}
