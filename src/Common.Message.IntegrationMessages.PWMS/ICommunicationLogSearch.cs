/*
 * Paged, sortable search over communication log entries: the request combines merchant, terminal,
 * scheme and date filters with paging fields, and the reply returns CommunicationLogPwmsSearch
 * rows plus a total.
 */
using Common.Message.TahweelMessages;
using System;
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class CommunicationLogSearchExtReq : PWMSIntegrationRequestBase
    {
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        /// <summary>
        /// Nullable bounds, so either end of the date range may be left unset.
        /// </summary>
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        /// <summary>
        /// DisplayStart, DisplayLength and CurrentPage are independent integers; nothing here
        /// derives one from another.
        /// </summary>
        public int DisplayLength { get; set; }
        public int DisplayStart { get; set; }
        public string SortCol { get; set; }
        public string SortDir { get; set; }
        public int CurrentPage { get; set; }

        public int? PWMSId { get; set; }
        public string ClientId { get; set; }
        public string Scheme { get; set; }
        public string TahweelMID { get; set; }
    }
    public class CommunicationLogSearchExtRes: PWMSIntegrationResponseBase
    {
        public List<CommunicationLogPwmsSearch> Logs { get; set; }
        /// <summary>
        /// Set independently of Logs, so it can exceed the number of rows returned.
        /// </summary>
        public int TotalCount { get; set; }
    }
}
