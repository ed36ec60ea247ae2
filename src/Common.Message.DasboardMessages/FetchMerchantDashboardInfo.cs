/*
 * Request for the merchant dashboard on the transform request base. It carries a decimal
 * MerchantRefId, an Int64 MerchantBranchId and an optional BankId that stays null when not
 * supplied.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Framework.Definitions;

namespace Common.Message.DasboardMessages
{
    using Framework = global::Framework;
	#region FetchMerchantDashboard

    [DataContract]
    public class FetchMerchantDashboardReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public decimal MerchantRefId { get; set; }

        [DataMember]
        public Int64 MerchantBranchId { get; set; }

        [DataMember]
        public Int64? BankId { get; set; }
    }
    #endregion
}
