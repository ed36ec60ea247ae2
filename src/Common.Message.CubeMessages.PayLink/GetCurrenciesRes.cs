/*
 * Response listing currencies on top of CubeResponseBase, with its own Success flag; a null
 * CurrencyList is written as a nil element, not left out.
 */
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using Framework.Definitions.Cube;
using System.Collections.Generic;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
     public class GetCurrenciesRes : CubeResponseBase
    {
        [DataMember]
        public List<Currency> CurrencyList { get; set; }

        [DataMember]
        public bool Success { get; set; }
    }
}
