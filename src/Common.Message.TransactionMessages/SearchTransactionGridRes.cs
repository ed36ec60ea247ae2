/*
 * Returns transaction grid rows and transaction types with a total count, total amount and
 * DecimalFraction value.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTransactionGridRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchTransactionGrid> TransactionlList { get; set; }
        
        [DataMember]
        public List<TransactionTypes> TransactionTypes { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// BankName has no [DataMember], so it is not serialized and a deserialized copy has it
        /// null.
        /// </summary>
        public string BankName { get; set; }
        [DataMember]
        public int DecimalFraction { get; set; }


    }
}
