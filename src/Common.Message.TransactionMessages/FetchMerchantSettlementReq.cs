/*
 * Requests merchant settlement data for one bank. It takes optional merchant, date-range,
 * single-date, account-type and settlement filters, plus boolean switches and a file prefix and
 * save path.
 */
using System;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{

    [DataContract]
    public class FetchMerchantSettlementReq : TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long? MerchantRefId { get; set; }

        [DataMember]
        public DateTime? DateFrom { get; set; }

        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public bool? IsSVAAccount { get; set; }

        [DataMember]
        public DateTime? ByDate { get; set; }
        /// <summary>
        /// The property is spelled FilePrefex, and because the DataMember has no explicit Name,
        /// that spelling is the serialized name; renaming the property changes the wire name.
        /// </summary>
        [DataMember]
        public string FilePrefex { get; set; }

        [DataMember]
        public int? SettlementType { get; set; }

        [DataMember]
        public string SettlementId { get; set; }

        [DataMember]
        public bool IsSettlement { get; set; }
        [DataMember]
        public bool IsWindowsServices { get; set; }

        [DataMember]
        public string SaveFilePath { get; set; }
    }
}
