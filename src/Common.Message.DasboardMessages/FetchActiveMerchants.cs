/*
 * Request and response pair built on the framework's transform bases. The request carries a
 * BankId, and the response returns two long counts, TotalActiveMerchantsCount and
 * TotalMerchantsCount.
 */
using Framework.Definitions;

namespace Common.Message.DasboardMessages
{
    using Framework = global::Framework;
    #region FetchActiveMerchant

    public class FetchActiveMerchantReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [System.Runtime.Serialization.DataMember]
        public long BankId { get; set; }
    }
    public class FetchActiveMerchantRes : Framework.Definitions.Transform.TransformResponseBase
    {
        public long TotalActiveMerchantsCount { get; set; }

        public long TotalMerchantsCount { get; set; }
    }
    #endregion
}
