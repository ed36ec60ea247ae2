/*
 * Response contract for the 3-D transaction lookup. It returns the ThreeDSTrxn record together
 * with currency, card and script-URL values as strings, plus an Is3ds2 flag.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using Common.Message.IntegrationMessages.ThreeDSServer;
    using System.Runtime.Serialization;
    [DataContract]
    public class Fetch3DTransactionRes : PayLinkResponseBase
    {
        [DataMember]
        public ThreeDSTrxn ThreeDSTrxn { get; set; }
        [DataMember]
        public string IsoCurrency { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public string CVV { get; set; }
        [DataMember]
        public string ExpDate { get; set; }
        [DataMember]
        public string _3dHostCardinalJSUrl { get; set; }
        /// <summary>
        /// Is3ds2 is a plain bool, so a reply that lacks the member reads as false, not as unknown.
        /// </summary>
        [DataMember]
        public bool Is3ds2 { get; set; }
    }
}
