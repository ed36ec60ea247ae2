/*
 * Response on CubeResponseBase giving a SuccessEnum outcome, a separate IsValid flag and the
 * MWMessage and MWActionCode text.
 */
using System.Runtime.Serialization;
using Framework.Definitions;
using Framework.Definitions.Cube;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class BalanceManagementRes : CubeResponseBase
    {
        [DataMember]
        public SuccessEnum Success { get; set; }
        [DataMember]
        public string MWMessage { get; set; }
        /// <summary>
        /// Left out of the serialized output whenever it is null, so a receiver sees a missing
        /// action code as null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWActionCode { get; set; }
        [DataMember]
        public bool IsValid { get; set; }

    }
}
