/*
 * Paged, sortable search over ExceptionLog entries filtered only by an optional date range; the
 * reply returns rows and a separate TotalCount.
 */
using Common.DbPropertyLayer;
using System;
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class ExceptionLogExtReq : PWMSIntegrationRequestBase
    {
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int DisplayLength { get; set; }
        public int DisplayStart { get; set; }
        /// <summary>
        /// Sort column and direction are free strings; no allowed values are enforced here.
        /// </summary>
        public string SortCol { get; set; }
        public string SortDir { get; set; }
        public int CurrentPage { get; set; }
    }
    public class ExceptionLogExtRes : PWMSIntegrationResponseBase
    {
        public List<ExceptionLog> Logs { get; set; }
        public int TotalCount { get; set; }
    }
}
