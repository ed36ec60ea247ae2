/*
 * Response to the MoMoPay registration, returning a reference number as a string.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MoMoPayRegisterRes : PayLinkResponseBase
    {
        [DataMember]
        public string ReferenceNumber { get; set; }
    }
}
