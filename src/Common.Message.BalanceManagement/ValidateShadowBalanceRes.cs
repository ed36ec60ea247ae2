/*
 * Shadow balance check result adding IsShadowUpdated and a limit status to success, exception and
 * message; none is a DataMember, so data-contract serialization omits them.
 */
using Framework.Definitions;
using System;
using System.Runtime.Serialization;

namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class ValidateShadowBalanceRes : ResponseBase
    {
        public bool IsShadowUpdated { get; set; }
        public bool Success { set; get; }
        public Exception Exception { set; get; }
        public string ErrorMessage { get; set; }
        public int TransactionLimitStatus { get; set; }
    }
}
