/*
 * Search result metadata, holding search id, save flag, name, timezone, query, sort, paging offset
 * and limit, counts, status, time and links. It does not derive from CyberSourceRes.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class TransactionSearchRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string searchId { get; set; }

        /// <summary>
        /// save=false is a default value, so it is left out when this object is serialized again.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool save { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string timezone { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string query { get; set; }

        /// <summary>
        /// Zero counts as default for these ints, so offset 0, limit 10 and count 0 would serialize
        /// with limit as the only paging field present.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int offset { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int limit { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sort { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int count { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int totalCount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Links _links { get; set; }
    }
    
}
