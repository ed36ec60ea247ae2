/*
 * Response to FetchAllBankWithDtfRequest; its Banks list holds BankWithDtf entries, not plain Bank
 * records.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchAllBankWithDtfResponse : TransformResponseBase
    {
        [DataMember]
        public List<BankWithDtf> Banks { get; set; }
    }
}
