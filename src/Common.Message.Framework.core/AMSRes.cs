/*
 * Response data contract that adds a single SuccessEnum outcome to whatever ResponseBase carries.
 */
using Framework.Definitions;
using System.Runtime.Serialization;
using Common.Constants;
using Common.DbPropertyLayer;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class AMSRes : ResponseBase
    {
        [DataMember]
        public SuccessEnum Success { get; set; }
    }
}
