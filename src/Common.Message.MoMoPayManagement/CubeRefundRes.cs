/*
 * Refund result with an action code, a success flag and a transaction id held as a string; the
 * class has no [DataContract].
 */
using Framework.Definitions;

namespace Common.Message.MoMoPayManagement
{
    public class CubeRefundRes : ResponseBase
    {
        public string ActionCode { get; set; }
        public bool Success { get; set; }
        public string TransactionId { get; set; }
    }
}
