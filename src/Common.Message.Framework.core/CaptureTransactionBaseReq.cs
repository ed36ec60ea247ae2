/*
 * Card capture request data contract on RequestBase that bundles the transaction id and amount,
 * card and track data, the ThreeDS fields, notification settings and MOTO flags into one message.
 * Each member is serialized under its property name as written.
 */
using System.Runtime.Serialization;
using Framework.Definitions;
using Common.Constants;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CaptureTransactionBaseReq:RequestBase
    {
        [DataMember]
        public long TransactionId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        /// <summary>
        /// Card number, expiry, CVV2, chip data, track 2 and PIN block are plain strings, so their
        /// format is whatever the producer puts in; nothing here checks them.
        /// </summary>
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string ExpiryDate { get; set; }
        [DataMember]
        public string CVV2 { get; set; }
        [DataMember]
        public string ICCardSystemRelatedData { get; set; }
        [DataMember]
        public string Track2Data { get; set; }
        [DataMember]
        public string PinBlock { get; set; }
        [DataMember]
        public CUBELang RequestLanguage { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        /// <summary>
        /// Omitted from the serialized message while null, so an unset STAN never reaches the
        /// receiver as an element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string STAN { get; set; }
        /// <summary>
        /// Terminal id is a nullable decimal here, not a string, so null means no terminal was
        /// supplied.
        /// </summary>
        [DataMember]
        public decimal? TerminalId { get; set; }
        /// <summary>
        /// The wire name comes from the property name as written, so this member serializes as
        /// lowercase email.
        /// </summary>
        [DataMember]
        public string email { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public bool NotifyOrderPayment { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public bool IsNotify { get; set; }
        [DataMember]
        public string MobileNo { get; set; }

        [DataMember]
        public string VerType { get; set; }
        [DataMember]
        public string VerToken { get; set; }

        [DataMember]
        public string ThreeDSXID { get; set; }
        [DataMember]
        public string ThreeDSECI { get; set; }
        [DataMember]
        public string ThreeDSenrolled { get; set; }
        [DataMember]
        public string ThreeDSstatus { get; set; }
        [DataMember]
        public bool IsMotoTransaction { get; set; }
        [DataMember]
        public string MotoFlag { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public string FingerPrintReference { get; set; }
    }
}
