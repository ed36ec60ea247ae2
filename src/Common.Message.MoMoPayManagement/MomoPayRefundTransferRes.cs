/*
 * Declares no members; it relies only on PayLinkResponseBase.
 */
using Common.Message.CubeMessages.PayLink;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement

{
    [DataContract]
    public class MomoPayRefundTransferRes : PayLinkResponseBase
    {
    }
}
