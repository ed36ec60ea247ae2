/*
 * Returns a list of FeesViewModel rows and a DecimalFraction value; the list is null unless it is
 * filled.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchFeesRes : TransformResponseBase
    {

        [DataMember]
        public List<FeesViewModel> ListFees { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
