using Common.DbPropertyLayer;
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class ValidateRefundShadowBalanceReq : RequestBase
    {
        public string TxnAmount { get; set; }
        public int MessageTypeID { get; set; }
        /// <summary>
        /// With Fee In Respect of Merchant 
        /// </summary>
        public Transaction Transaction { get; set; }
    }
}
