/*
 * Request contract for a filtered, paged transaction search. It adds search criteria, paging and
 * sort fields to what PayLinkRequestBase carries, and only members marked [DataMember] are
 * serialized.
 */
using Framework.Definitions.DataContract;
using Common.Message.PC.RefundManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class FilterTransactionReq : PayLinkRequestBase
    {
        [DataMember] public string NetworkReference { get; set; }
        [DataMember] public string TahweeltransactionId { get; set; }
        /// <summary>
        /// DateFrom and DateTo are strings, so their format is set by the sender and parsed
        /// elsewhere.
        /// </summary>
        [DataMember] public string DateFrom { get; set; }
        [DataMember] public string DateTo { get; set; }
        /// <summary>
        /// These paging ints deserialize as 0 when absent from the payload. The class applies no
        /// range or paging rule.
        /// </summary>
        [DataMember] public int DisplayLength { get; set; }
        [DataMember] public int DisplayStart { get; set; }
        [DataMember] public int TotalCount { get; set; }
        [DataMember] public string SortCol { get; set; }
        [DataMember] public string SortDir { get; set; }
        [DataMember] public string Channel { get; set; }
        [DataMember] public bool IsPrimaryMerchant { get; set; }
        [DataMember] public string FilterTerminalId { get; set; }
        [DataMember] public string TrxnId { get; set; }
        [DataMember] public string FetchType { get; set; }
        [DataMember] public string ConsumerMobile { get; set; }
        [DataMember] public string MerchantReference { get; set; }
    }
}
