/*
 * Response data contract returning only a SuccessEnum outcome on top of ResponseBase.
 */
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CheckTransactionForRefundRes : ResponseBase
    {
        [DataMember]
        public SuccessEnum Success { get; set; }
    }
}
