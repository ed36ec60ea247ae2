// Stands in for the PWMS wallet host: the SearchExceptionLog request, as the program's ExceptionLogExtReq sends it.
using System;

namespace Stubs.Pwms.Messages
{
    public class ExceptionLogExtReq : PwmsRequestBase
    {
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int DisplayLength { get; set; }
        public int DisplayStart { get; set; }
        public string SortCol { get; set; }
        public string SortDir { get; set; }
        public int CurrentPage { get; set; }
    }
}
