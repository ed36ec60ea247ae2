/*
 * State lookup request with a nullable country id, which deserializes as null when omitted.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetCountryStateReq : CubeRequestBase
    {
        [DataMember]
        public long? CountryId { get; set; }
    }
}
