/*
 * Result rows for dashboard figures: count and amount per terminal node, count and amount per
 * date, the same per date with a terminal or merchant id, and terminal counts by type and date.
 * The terminal and merchant rows inherit count, amount and date from FetchDashboardVM.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class FetchDashboardActiveTerm
    {
        public virtual long TotalCount { get; set; }
        public virtual decimal TotalAmount { get; set; }
        public virtual long TerminalNodeId { get; set; }
    }

    public class FetchDashboardVM
    {
        public virtual long TotalCount { get; set; }
        public virtual decimal TotalAmount { get; set; }
        public virtual DateTime Date { get; set; }
    }

    public class FetchDashboardTerminalVM : FetchDashboardVM
    {
        public virtual long TerminalId { get; set; }
    }

    public class FetchDashboardMerchantVM : FetchDashboardVM
    {
        public virtual long MerchantID { get; set; }
    }

    /// <summary>
    /// Carries no amount, only a count per terminal type and date.
    /// </summary>
    public class FetchDashboardTermVM
    {
        public virtual long TotalCount { get; set; }
        public virtual int TerminalTypeId { get; set; }
        public virtual DateTime Date { get; set; }
    }
}
