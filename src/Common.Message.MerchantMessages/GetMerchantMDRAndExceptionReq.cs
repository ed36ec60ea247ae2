/*
 * Filter set for merchant MDR and exception data, a subset of the GetMerchantExceptionalReq fields
 * without the status, aggregator, bulk, terminal or update-date filters.
 */
using System;
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class GetMerchantMDRAndExceptionReq:TransformRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        /// <summary>
        /// BankId, CategoryCodeId and MerchantParentId are non-nullable, so an unset one arrives as
        /// 0.
        /// </summary>
        [DataMember]
        public int BankId { get; set; }
        [DataMember]
        public string AcquirerId { get; set; }
        [DataMember]
        public int CategoryCodeId { get; set; }
        [DataMember]
        public int MerchantParentId { get; set; }

        [DataMember]
        public DateTime? CreationDateFrom { get; set; }

        [DataMember]
        public DateTime? CreationDateTo { get; set; }
    }
}
