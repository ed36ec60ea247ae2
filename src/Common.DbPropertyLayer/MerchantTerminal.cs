/*
 * Pairs a node id with a terminal id stored as a decimal.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantTerminal
    {
        public virtual Int32 NodeId { get; set; }
        public virtual decimal TerminalId { get; set; }
    }
}
