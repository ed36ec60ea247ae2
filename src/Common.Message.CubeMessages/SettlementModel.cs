/*
 * Three contracts for settlement traffic. SettlementModel carries header fields, counts, amounts
 * and a tdList of per-transaction keys. settlementResponseBM carries the reply entirely as
 * strings. TransactionDataList holds those per-transaction keys. Wire names are set on each
 * DataMember, so renaming a property leaves the format unchanged, but changing a Name moves the
 * value to an element that a peer using the old name will not find. Some wire names match
 * SettlementDataModel (RedemNo, DNo, PayNo, PayReverseNo, NetAmount), but the credit count goes
 * out here as CNO, not CredNO.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "settlement")]
    public class SettlementModel
    {
        [DataMember(Name = "MTI")]
        public string MessageTypeID { get; set; }
        [DataMember(Name = "AC")]
        public string Acquirer { get; set; }
        /// <summary>
        /// F81 and F90 go out under the bare numeric names 81 and 90.
        /// </summary>
        [DataMember(Name = "81")]
        public string F81 { get; set; }
        [DataMember(Name = "90")]
        public string F90 { get; set; }
        [DataMember(Name = "Transdate")]
        public string TransDate { get; set; }
        [DataMember(Name = "Cdate")]
        public string CDate { get; set; }
        [DataMember(Name = "FunCode")]
        public string FunCode { get; set; }
        [DataMember(Name = "RN")]
        public string RN { get; set; }
        [DataMember(Name = "ReconCurrency")]
        public string ReconCurrency { get; set; }
        [DataMember(Name = "SecurData")]
        public string SecurData { get; set; }
        /// <summary>
        /// Nullable, so it can be missing. The count and amount fields below are plain ints and
        /// serialise as 0 when unset.
        /// </summary>
        [DataMember(Name = "AddAMount")]
        public int? AddAMount { get; set; }
        [DataMember(Name = "RedemNo")]
        public string RedemNo { get; set; }
        [DataMember(Name = "CNO")]
        public int CNO { get; set; }
        [DataMember(Name = "CReverseNo")]
        public int CreverseNo { get; set; }
        [DataMember(Name = "DNo")]
        public int DNo { get; set; }
        [DataMember(Name = "DReverseNo")]
        public int DReverseNo { get; set; }
        [DataMember(Name = "PayNo")]
        public int? PayNo { get; set; }
        [DataMember(Name = "PANEXT")]
        public string PANEXT { get; set; }
        [DataMember(Name = "PayReverseNo")]
        public int? PayReverseNo { get; set; }
        [DataMember(Name = "CredAmount")]
        public int CredAmount { get; set; }
        [DataMember(Name = "CredReversalAmount")]
        public int CredReversalAmount { get; set; }
        [DataMember(Name = "DebtAmount")]
        public int DebtAmount { get; set; }
        [DataMember(Name = "DebtReversalAmount")]
        public int DebtReversalAmount { get; set; }
        [DataMember(Name = "NetAmount")]
        public string NetAmount { get; set; }
        [DataMember(Name = "Auth")]
        public string Auth { get; set; }
        [DataMember(Name = "BID")]
        public string BatchID { get; set; }
        [DataMember(Name = "MID")]
        public string MerchantID { get; set; }
        [DataMember(Name = "PC")]
        public string ProcessingCode { get; set; }
        [DataMember(Name = "TID")]
        public string TerminalID { get; set; }
        [DataMember(Name = "LTime")]
        public string LTime { get; set; }
        [DataMember(Name = "LDate")]
        public string LDate { get; set; }
        [DataMember(Name = "STAN")]
        public string STAN { get; set; }
        /// <summary>
        /// The wire name BT is also used by TransactionModel, where it carries B63.
        /// </summary>
        [DataMember(Name = "BT")]
        public string BatchTotals { get; set; }
        /// <summary>
        /// A plain int, so an unset host is sent as 0.
        /// </summary>
        [DataMember(Name = "HostID")]
        public int HostID { get; set; }
        [DataMember(Name = "SendDate")]
        public string SendDate { get; set; }
        /// <summary>
        /// EmitDefaultValue is not turned off, so a null list is still written, as a nil element.
        /// </summary>
        [DataMember(Name = "tdList")]
        public List<TransactionDataList> transList { get; set; }
    }

    /// <summary>
    /// Every member of the settlement reply is a string, so dates such as SendDate and SetDate
    /// arrive unparsed. The contract name matches the lower-case class name exactly.
    /// </summary>
    [DataContract(Name = "settlementResponseBM")]
    public class settlementResponseBM 
    {
        [DataMember(Name = "MTI")]
        public string MessageTypeID { get; set; }
        [DataMember(Name = "Audit")]
        public string Audit { get; set; }
        [DataMember(Name = "SendDate")]
        public string SendDate { get; set; }
        [DataMember(Name = "Transdate")]
        public string TransDate { get; set; }
        [DataMember(Name = "Cdate")]
        public string CDate { get; set; }
        [DataMember(Name = "SetDate")]
        public string SetDate { get; set; }
        [DataMember(Name = "RN")]
        public string RN { get; set; }
        [DataMember(Name = "Action")]
        public string Action { get; set; }
        [DataMember(Name = "CDeviceIdenti")]
        public string CDeviceIdenti { get; set; }
        [DataMember(Name = "CIdenti")]
        public string CIdenti { get; set; }
        [DataMember(Name = "RespData")]
        public string RespData { get; set; }
        [DataMember(Name = "SecurData")]
        public string SecurData { get; set; }
        [DataMember(Name = "Auth")]
        public string Auth { get; set; }
    }

    /// <summary>
    /// RRN and AuthCode are left out when null, but STAN is always written, so each list item keeps
    /// a STAN element even when its value is null.
    /// </summary>
    [DataContract(Name = "TransactionDataList")]
    public class TransactionDataList
    {
        [DataMember(Name = "RRN", EmitDefaultValue = false)]
        public string RRN { get; set; }
        [DataMember(Name = "AuthCode", EmitDefaultValue = false)]
        public string AuthCode { get; set; }
        [DataMember(Name = "STAN")]
        public string STAN { get; set; }
    }
}
