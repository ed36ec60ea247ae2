/*
 * Request contract for extra account data, carrying a seen filter and a primary-merchant flag.
 */
using Framework.Definitions.DataContract;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetAdditionalDataReq : PayLinkRequestBase
    {
        /// <summary>
        /// Nullable, so a request can leave IsSeen unset (null), which is distinct from false.
        /// </summary>
        [DataMember] public bool? IsSeen { get; set; }
        [DataMember] public bool IsPrimaryMerchant { get; set; }
    }
}
