/*
 * Adds an optional last heartbeat time to a TerminalMerchant link.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TerminalMerchantHeartBeat : TerminalMerchant
    {
        public virtual DateTime? LastBeatTime { get; set; }
    }
}
