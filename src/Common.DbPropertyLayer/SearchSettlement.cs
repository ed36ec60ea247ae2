/*
 * Extends Settlement with TotalCount, MerchantName, an OpenDate, and a CloseDate that may be null.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchSettlement : Settlement
    {
        public virtual Int32 TotalCount { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual DateTime OpenDate { get; set; }
        public virtual DateTime? CloseDate { get; set; }
    }
}
