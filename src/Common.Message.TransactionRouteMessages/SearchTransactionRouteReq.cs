/*
 * Filters a transaction route search by bank, host, Bin text and merchant reference, on top of the
 * shared search base.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionRouteMessages
{
    [DataContract]
    public class SearchTransactionRouteReq : SearchRequestBase
    {
        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public int? HostId { get; set; }

        [DataMember]
        public string Bin { get; set; }

        /// <summary>
        /// Unlike BankId and HostId, this member is not nullable, so an unset value arrives as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public int MerchantRefId { get; set; }
    }
}
