/*
 * Contracts for a paged transaction search. TransactionFilterReq carries the filter keys, the date
 * range, paging and sort settings. TransactionFilterRes returns a code, a message, the matching
 * CubeTransactionData list, and summary counts and amounts. Explicit contract and member names
 * keep the wire format fixed even if the C# names change.
 */
using Common.Constants;
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    /// <summary>
    /// The class is serialized as TxnModelRes. Renaming the class leaves the wire name unchanged,
    /// but changing this Name breaks existing peers.
    /// </summary>
    [DataContract(Name = "TxnModelRes")]
    public class TransactionFilterRes : CubeResponseBase
    {
        /// <summary>
        /// The wire name is Code rather than the property name, so payloads show this value under
        /// Code.
        /// </summary>
        [DataMember(Name = "Code")]
        public string RespCode { get; set; }

        [DataMember(Name = "Message")]
        public string Message { get; set; }

        [DataMember(Name = "Transactions")]
        public List<CubeTransactionData> Transactions { get; set; }

        /// <summary>
        /// Count and amount totals are strings, so this type does no arithmetic or format checks,
        /// and consumers parse them.
        /// </summary>
        [DataMember(Name = "TotalCount")]
        public string TotalCount { get; set; }

        [DataMember(Name = "TotalCountApprovedSale")]
        public string TotalCountApprovedSale { get; set; }

        [DataMember(Name = "TotalAmntApprovedSale")]
        public string TotalAmntApprovedSale { get; set; }

        [DataMember(Name = "TotalCountApprovedVoid")]
        public string TotalCountApprovedVoid { get; set; }

        [DataMember(Name = "TotalAmntApprovedVoid")]
        public string TotalAmntApprovedVoid { get; set; }

        [DataMember(Name = "TotalCountApprovedRefund")]
        public string TotalCountApprovedRefund { get; set; }

        [DataMember(Name = "TotalAmntApprovedRefund")]
        public string TotalAmntApprovedRefund { get; set; }
    }

    [DataContract(Name = "TxnModelReq")]
    public class TransactionFilterReq : CubeRequestBase
    {
        [DataMember(Name = "RetrievalRefNr")]
        public string RetrievalRefNr { get; set; }

        [DataMember(Name = "CardAcceptorIDcode")]
        public decimal CardAcceptorIDcode { get; set; }

        [DataMember(Name = "CardAcceptorTerminalID")]
        public decimal CardAcceptorTerminalID { get; set; }

        [DataMember(Name = "DateFrom")]
        public string DateFrom { get; set; }

        [DataMember(Name = "DateTo")]
        public string DateTo { get; set; }

        [DataMember(Name = "FetchType")]
        public FetchCubeTransactionType FetchType { get; set; }

        /// <summary>
        /// DisplayStart and DisplayLength are plain ints with no range checks here. TotalCount is
        /// an int in the request but a string in the response.
        /// </summary>
        [DataMember(Name = "DisplayLength")]
        public int DisplayLength { get; set; }

        [DataMember(Name = "DisplayStart")]
        public int DisplayStart { get; set; }

        [DataMember(Name = "TotalCount")]
        public int TotalCount { get; set; }

        [DataMember(Name = "SortCol")]
        public string SortCol { get; set; }

        [DataMember(Name = "SortDir")]
        public string SortDir { get; set; }

        [DataMember(Name = "SecureHash")]
        public string SecureHash { get; set; }

        /// <summary>
        /// This is the only member with no explicit Name, and it is omitted when null. The other
        /// members are written even when null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }
    }
}
