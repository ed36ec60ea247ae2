/*
 * Settlement search filters on top of SearchRequestBase: bank, merchant, terminal node, batch,
 * terminal, branch, merchant name and a date range. All of them are nullable or reference types,
 * so each can be left unset.
 */
using Common.DbPropertyLayer;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchSettlementReq : SearchRequestBase
    {
        #region Properties

        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public int? MerchantRefId { get; set; }

    
        [DataMember]
        public int? TerminalNodeId { get; set; }


        [DataMember]
        public int? BatchId { get; set; }
        /// <summary>
        /// TerminalId is a nullable decimal, matching the decimal terminal ids used elsewhere in
        /// these messages.
        /// </summary>
        [DataMember]
        public decimal? TerminalId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; } 
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public long? MerchantBranchId { get; set; }
        #endregion
    }
}
