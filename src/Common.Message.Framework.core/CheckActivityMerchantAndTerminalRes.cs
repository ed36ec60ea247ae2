/*
 * Response data contract whose only added member is the IsValid flag, false unless set.
 */
using System.Runtime.Serialization;
using Framework.Definitions;
using Common.DbPropertyLayer;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CheckActivityMerchantAndTerminalRes : ResponseBase
    {
        [DataMember]

        public bool IsValid { get; set; }
    }
}
