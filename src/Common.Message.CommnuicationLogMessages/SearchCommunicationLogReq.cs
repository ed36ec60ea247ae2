/*
 * Filters for a communication log search by bank, batch, message type and format, date range,
 * ticket, transaction type, response code, service name, merchant and terminal. The id filters
 * other than merchant and terminal are non-nullable, so an unset one arrives as 0; the dates,
 * merchant, terminal and TotalCountParam are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.CommnuicationLogMessages
{
    [DataContract]
    public class SearchCommunicationLogReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public int BatchId { get; set; }
        [DataMember]
        public int MessageTypeId { get; set; }
        [DataMember]
        public int MessageFormatId { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public long TicketNo { get; set; }
        [DataMember]
        public int TxnTypeId { get; set; }
        [DataMember]
        public int ResponseCodeId { get; set; }
        [DataMember]
        public string ServiceName { get; set; }

        /// <summary>
        /// Declared as int? here, whereas SearchBalanceManagementReq declares MerchantRefId as
        /// long?.
        /// </summary>
        [DataMember]
        public int? MerchantRefId { get; set; }


        [DataMember]
        public int? TerminalNodeId { get; set; }


        [DataMember]
        public int? TotalCountParam { get; set; }
    }
}
