/*
 * One callback row: type and status codes, response text, mobile number, amount as a long, and
 * date, plus TotalCount for paging. Unlike most classes here, its properties are not virtual.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class CallBackForTransferAfterDelivery
    {
        public int TotalCount { get; set; }

        public long Id { get; set; }
        public string URN { get; set; }
        public int CallBackType { get; set; }
        public int CallBackStatus { get; set; }
        public string ResponseStr { get; set; }
        public string MobileNumber { get; set; }
        public long TransactionAmount { get; set; }
        public DateTime Date { get; set; }
    }
}
