/*
 * Paged search request built on SearchRequestBase that adds only a long BankId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class SearchAppVersionReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
    }
}
