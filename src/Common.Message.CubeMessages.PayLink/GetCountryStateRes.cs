/*
 * Reply that returns a list of State entries, each a long id with a name, together with the
 * Success flag and Message.
 */
#region Dependencies
using System.Collections.Generic;
using System.Runtime.Serialization;
using Framework.Definitions.Cube;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetCountryStateRes : CubeResponseBase
    {
        /// <summary>
        /// States is null when unset, so check it before iterating over it.
        /// </summary>
        [DataMember]
        public List<State> States { get; set; }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
    }

    [DataContract]
    public class State
    {
        [DataMember]
        public long StateId { get; set; }
        [DataMember]
        public string StateName { get; set; }
    }
}
