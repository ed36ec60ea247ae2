/*
 * Paging and sorting fields shared by search requests, on top of the transform base. Every int is
 * sent even when it is 0, and the sort strings may be null.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message
{
    [DataContract]
    public class SearchRequestBase : TransformRequestBase
    {
        [DataMember]
        public int DisplayLength { get; set; }
        [DataMember]
        public int DisplayStart { get; set; }
        [DataMember]
        public string SortCol { get; set; }
        [DataMember]
        public string SortDir { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int CurrentPage { get; set; }
    }
}
