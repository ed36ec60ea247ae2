/*
 * Request and response messages for deleting, fetching one or all, saving and searching exchange
 * rates. Requests extend TransformRequestBase or SearchRequestBase, responses extend
 * TransformResponseBase, and the payloads are ExchangeRate or SearchExchangeRate records.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using SOLRANEX.Utilities;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ExchangeRatesMessages
{
    [DataContract]
    public class DeleteExchangeRateRes : TransformResponseBase
    {
    }

    /// <summary>
    /// Carries the whole ExchangeRate record rather than a key. The matching response adds no
    /// members to its base type.
    /// </summary>
    [DataContract]
    public class DeleteExchangeRateReq : TransformRequestBase
    {
        [DataMember]
        public ExchangeRate ExRate { get; set; }
    }

    [DataContract]
    public class FetchAllExchangeRateReq : TransformRequestBase
    {
    }

    [DataContract]
    public class FetchAllExchangeRateRes : TransformResponseBase
    {
        [DataMember]
        public List<ExchangeRate> ExchangeRates { get; set; }
    }

    /// <summary>
    /// Both keys are always serialized, so an unset Id goes out as 0 and an unset CurrencyCode as
    /// null.
    /// </summary>
    [DataContract]
    public class FetchExchangeRateReq : TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
    }

    [DataContract]
    public class FetchExchangeRateRes : TransformResponseBase
    {
        [DataMember]
        public ExchangeRate ExRate { get; set; }
    }

    [DataContract]
    public class SaveExchangeRateReq : TransformRequestBase
    {
        [DataMember]
        public ExchangeRate ExRate { get; set; }
    }

    [DataContract]
    public class SaveExchangeRateRes : TransformResponseBase
    {
        [DataMember]
        public long ExRateId { get; set; }
    }

    /// <summary>
    /// Unlike the other types here, it has no DataContract or DataMember attributes, so its two
    /// filters are not marked for the data contract serializer.
    /// </summary>
    public class SearchExchangeRateReq : SearchRequestBase
    {
        public string CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
    }

    [DataContract]
    public class SearchExchangeRateRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchExchangeRate> ExchangeRates { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
