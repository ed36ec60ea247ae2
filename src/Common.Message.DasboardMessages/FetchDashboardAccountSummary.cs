/*
 * Request and response pair on the transform bases. The request identifies a merchant by a decimal
 * MerchantRefId and an Int64 MerchantBranchId, and the response returns three decimal totals.
 */
using Common.DbPropertyLayer;
using System;
using System.Runtime.Serialization;

namespace Common.Message.DasboardMessages
{
    using Framework = global::Framework;
    #region FetchAccountSummary
    [DataContract]
    public class FetchAccountSummaryReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public decimal MerchantRefId { get; set; }

        [DataMember]
        public Int64 MerchantBranchId { get; set; }
    }

    [DataContract]
    public class FetchAccountSummaryRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public decimal EcommerceTotal { get; set; }

        [DataMember]
        public decimal POSTotal { get; set; }

        [DataMember]
        public decimal WalletTotal { get; set; }

        /// <summary>
        /// Returned as a separate int beside the totals; nothing here applies it to them.
        /// </summary>
        [DataMember]
        public int DecimalFraction { get; set; }
    }
    #endregion
}
