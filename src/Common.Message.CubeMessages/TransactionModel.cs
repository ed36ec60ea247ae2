/*
 * A transaction request carrying card, amount, terminal, batch, key and PIN fields under short
 * wire names. IsRequired=false, which is also the default, lets a message omit any member and
 * leave it at its default. Only mobile, email, Lat and Lng are left out when unset. Every other
 * member, including the two bools, is written even when null or false. POSConditionCode has no
 * storage of its own.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]
    public class TransactionModel : CubeRequestBase
    {
        [DataMember(Name = "MTI", IsRequired = false)]
        public string MessageTypeID { get; set; }
        [DataMember(Name = "PC", IsRequired = false)]
        public string ProcessingCode { get; set; }
        [DataMember(Name = "CN", IsRequired = false)]
        public string PAN { get; set; }
        [DataMember(Name = "CH", IsRequired = false)]
        public string CardHolderName { get; set; }
        [DataMember(Name = "A", IsRequired = false)]
        public string AmountTrxn { get; set; }
        [DataMember(Name = "STAN", IsRequired = false)]
        public string SystemTraceNr { get; set; }
        [DataMember(Name = "EXPD", IsRequired = false)]
        public string DateExpiration { get; set; }
        [DataMember(Name = "PEM")]
        public string POSEntryMode { get; set; }
        [DataMember(Name = "AC", IsRequired = false)]
        public string AcquiringInstID { get; set; }
        /// <summary>
        /// Reads and writes MsgReasonCode, so PCC and MsgReason always carry the same value on
        /// output. When an incoming message holds both, whichever the serializer reads last wins.
        /// </summary>
        [DataMember(Name = "PCC", IsRequired = false)]
        public string POSConditionCode { get { return MsgReasonCode; } set { MsgReasonCode = value; } }
        [DataMember(Name = "ET", IsRequired = false)]
        public string Track2Data { get; set; }
        [DataMember(Name = "CV", IsRequired = false)]
        public string cvv2 { get; set; }
        [DataMember(Name = "MID", IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(Name = "TID", IsRequired = false)]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(Name = "BID", IsRequired = false)]
        public string BatchID { get; set; }
        [DataMember(Name = "MN", IsRequired = false)]
        public string CardAcceptorNameLocation { get; set; }
        [DataMember(Name = "CC", IsRequired = false)]
        public string CurrencyCodeTrxn { get; set; }
        /// <summary>
        /// The PIN key and, below, the PIN block are plain strings, and this type does no
        /// encryption or formatting of them.
        /// </summary>
        [DataMember(Name = "PK", IsRequired = false)]
        public string PINKey { get; set; }
        [DataMember(Name = "MsgNumber", IsRequired = false)]
        public string MsgNr { get; set; }
        /// <summary>
        /// LTime carries DateTimeLocalTrxn here, while TransactionSignature sends the same property
        /// under its own name.
        /// </summary>
        [DataMember(Name = "LTime", IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(Name = "LDate", IsRequired = false)]
        public string DateEffective { get; set; }
        [DataMember(Name = "RRN", IsRequired = false)]
        public string RetrievalRefNr { get; set; }
        [DataMember(Name = "AuthCode", IsRequired = false)]
        public string ApprovalCode { get; set; }
        [DataMember(Name = "FName", IsRequired = false)]
        public string Filename { get; set; }
        [DataMember(Name = "Drecord", IsRequired = false)]
        public string DataRecord { get; set; }
        [DataMember(Name = "Code", IsRequired = false)]
        public string ActionCode { get; set; }
        [DataMember(Name = "EMVTags", IsRequired = false)]
        public string ICCardSystemRelatedData { get; set; }
        [DataMember(Name = "KSN", IsRequired = false)]
        public string Track2KSN { get; set; }
        [DataMember(Name = "PinBlock", IsRequired = false)]
        public string PINData { get; set; }
        /// <summary>
        /// A plain bool, so a message that omits pinvalid leaves it false, and false is still
        /// written out.
        /// </summary>
        [DataMember(Name = "pinvalid", IsRequired = false)]
        public bool isPinEntered { get; set; }
        [DataMember(Name = "isPOS", IsRequired = false)]
        public bool ISFromPOS { get; set; }
        [DataMember(Name = "MC", IsRequired = false)]
        public string CardAcceptorBusinessCode { get; set; }
        [DataMember(Name = "PANEXT", IsRequired = false)]
        public string ExtendedPAN { get; set; }
        [DataMember(Name = "SecData", IsRequired = false)]
        public string SecurityRelatedControlInfo { get; set; }
        [DataMember(Name = "FnCode", IsRequired = false)]
        public string FunctionCode { get; set; }
        [DataMember(Name = "CapDate", IsRequired = false)]
        public string DateCapture { get; set; }
        [DataMember(Name = "MsgReason", IsRequired = false)]
        public string MsgReasonCode { get; set; }
        [DataMember(Name = "PanSeq", IsRequired = false)]
        public string CardSequenceNr { get; set; }
        [DataMember(Name = "OriginalData", IsRequired = false)]
        public string OriginalDataElements { get; set; }
        /// <summary>
        /// mobile and email are dropped when null, unlike the other strings in this type.
        /// </summary>
        [DataMember(Name = "MO", IsRequired = false, EmitDefaultValue = false)]
        public string mobile { get; set; }
        [DataMember(Name = "EM", IsRequired = false, EmitDefaultValue = false)]
        public string email { get; set; }
        /// <summary>
        /// Nullable floats are written only when they hold a value, so a position of 0,0 is still
        /// sent while an unknown one is left out.
        /// </summary>
        [DataMember(Name = "Lat", IsRequired = false, EmitDefaultValue = false)]
        public float? Lat { get; set; }
        [DataMember(Name = "Lng", IsRequired = false, EmitDefaultValue = false)]
        public float? Lng { get; set; }
        /// <summary>
        /// The same BT wire name that SettlementModel uses for BatchTotals.
        /// </summary>
        [DataMember(Name = "BT")]
        public string B63 { get; set; }
    }
}
