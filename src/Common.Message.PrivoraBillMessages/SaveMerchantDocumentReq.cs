/*
 * Saves a batch of documents for one merchant, using the same MerchantDocuments type that
 * FetchMerchantRes returns.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class SaveMerchantDocumentReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameter
        /// </summary>
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public List<MerchantDocuments> Documents { get; set; }
    }
}
