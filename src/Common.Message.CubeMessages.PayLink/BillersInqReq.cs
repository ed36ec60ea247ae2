/*
 * Request contract for a biller inquiry, carrying a version number and a cash-out services flag.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class BillersInqReq : PayLinkRequestBase
    {
        [DataMember]
        public int Version { get; set; }
        [DataMember]
        public bool GetCashOutServices { get; set; }
    }
}
