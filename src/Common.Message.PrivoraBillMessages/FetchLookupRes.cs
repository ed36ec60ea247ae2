/*
 * Returns the rows of the requested lookup as a list, which stays null unless it is assigned.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchLookupRes : PrivoraBillResponseBase
    {
        [DataMember]
        public List<Lookup> Lookup { get; set; }
    }
}
