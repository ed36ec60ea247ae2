/*
 * One withdrawal record: its date, the aggregator it belongs to and the total amount.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class WithdrawalHistory
    {
        public long ID { get; set; }
        public System.DateTime Date { get; set; }
        public int AggregatorID { get; set; }
        public decimal TotalAmount { get; set; }
    }
}
