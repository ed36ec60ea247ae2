/*
 * Carries one account data record keyed by Id and tied to a merchant by both MerchantRefId and
 * MerchantId. It also holds terminal identifier strings and feature flags.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;
using System;

namespace Common.Message.UBGAccountDataMessage
{
    [DataContract]
    public class UBGAccountDataReq: TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public long MerchantRefId { get; set; }
        /// <summary>
        /// MerchantId is a decimal while MerchantRefId is a long, so the two merchant keys can't be
        /// swapped for each other.
        /// </summary>
        [DataMember]
        public decimal MerchantId { get; set; }
        [DataMember]
        public string SecretKey { get; set; }
        [DataMember]
        public string WebTerminalId { get; set; }
        [DataMember]
        public string DigitalQRTId { get; set; }
        /// <summary>
        /// The enabled flags are independent booleans; nothing here links them to each other or to
        /// the terminal identifiers.
        /// </summary>
        [DataMember]
        public bool IsmVisaEnabled { get; set; }
        [DataMember]
        public bool IsMeezaDigitalEnabled { get; set; }
        [DataMember]
        public bool IsDigitalQR { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Not nullable, so an unset CreationDate serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreationDate { get; set; }
    }
}
