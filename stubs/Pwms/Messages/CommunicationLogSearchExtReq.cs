// Stands in for the PWMS wallet host: the SearchCommunicationLog request, as the program's CommunicationLogSearchExtReq
// sends it.
using System;

namespace Stubs.Pwms.Messages
{
    public class CommunicationLogSearchExtReq : PwmsRequestBase
    {
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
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
}
