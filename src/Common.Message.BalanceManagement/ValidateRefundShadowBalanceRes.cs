/*
 * Refund shadow balance check result with success, exception, message and status; none is a
 * DataMember, so data-contract serialization omits them.
 */
using Framework.Definitions;
using System;
using System.Runtime.Serialization;

namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class ValidateRefundShadowBalanceRes : ResponseBase
    {
        public bool Success { set; get; }
        public Exception Exception { set; get; }
        public string ErrorMessage { get; set; }
        public int TransactionStatus { get; set; }
    }
}
