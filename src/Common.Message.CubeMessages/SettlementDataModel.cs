/*
 * Settlement counts and amounts serialised under the contract name settlementData, using short
 * wire names that differ from the property names. For example, CreditNumber travels as CredNO and
 * DebtAmount as DAmont. The type shares TransactionDataList, under tdList, and several wire names
 * with SettlementModel.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "settlementData")]
    public class SettlementDataModel
    {
        [DataMember(Name = "RedemNo")]
        public string RedemptionNumber { get; set; }
        [DataMember(Name = "CredNO")]
        public int CreditNumber { get; set; }
        [DataMember(Name = "CRevNo")]
        public int CreditReverseNo { get; set; }
        [DataMember(Name = "DNo")]
        public int DebitNumber { get; set; }
        [DataMember(Name = "DRevNo")]
        public int DebitReverseNo { get; set; }
        /// <summary>
        /// PayNo and PayReverseNo are nullable, so they can be absent. The other counts and amounts
        /// are plain ints and are sent as 0 when unset.
        /// </summary>
        [DataMember(Name = "PayNo")]
        public int? PayNo { get; set; }
        [DataMember(Name = "PayReverseNo")]
        public int? PayReverseNo { get; set; }
        [DataMember(Name = "CrdAmont")]
        public int CreditAmount { get; set; }
        [DataMember(Name = "CrdRevAmont")]
        public int CreditReversalAmount { get; set; }
        [DataMember(Name = "DAmont")]
        public int DebtAmount { get; set; }
        [DataMember(Name = "DRevAmont")]
        public int DebtReversalAmount { get; set; }
        [DataMember(Name = "NetAmount")]
        public string NetAmount { get; set; }
        [DataMember(Name = "MsgAuth")]
        public string MessageAuthentication { get; set; }
        [DataMember(Name = "AddAmounts")]
        public string AdditionalAmounts { get; set; }
        [DataMember(Name = "tdList")]
        public List<TransactionDataList> transList { get; set; }
    }
}
