/*
 * Status query that adds ExtraInfo, Amount and Currency to the PayLink request fields. All three
 * are strings, so this type does no numeric parsing.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckBenefitTxnStatusReq : PayLinkRequestBase
    {
        [DataMember]
        public string ExtraInfo { get; set; }
        [DataMember]
        public string Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}
