/*
 * Returns the balance as a long integer, not a decimal, together with a DecimalFraction value.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchMerchantBalanceRes : TransformResponseBase
    {

        [DataMember]
        public long MerchantBalance { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
