/*
 * Request contract carrying a PaRes for 3-D Secure processing, along with gateway and 3-D host
 * ids, the ThreeDSId and ThreeDSXId pair, and card and amount fields. STAN is omitted from output
 * when null, and every other member is always written.
 */
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.PayLink;
using System;
using System.Runtime.Serialization;


namespace Common.Message.CubeMessages
{
    [DataContract]

    public class Process3DSReq : PayLinkRequestBase
    {
        [DataMember]
        public string PaRes { get; set; }
        [DataMember]
        public Int32 GatewayId { get; set; }
        [DataMember]
        public string ThreeDSId { get; set; }
        [DataMember]
        public string ThreeDSXId { get; set; }
        [DataMember]
        public Int32 _3dHostId { get; set; }
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        [DataMember]
        public string cvv2 { get; set; }
        /// <summary>
        /// AmountTrxn is an Int64 and CurrencyCodeTrxn a string here, whereas Check3DSReq uses an
        /// Int32 currency.
        /// </summary>
        [DataMember]
        public Int64 AmountTrxn { get; set; }
        [DataMember]
        public string CurrencyCodeTrxn { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string STAN { get; set; }
        [DataMember]
        public string FingerPrintReference { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public string Email { get; set; }

    }



}
