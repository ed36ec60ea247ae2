/*
 * Pairs a terminal node id with its last heartbeat time.
 */
using System;



namespace Common.DbPropertyLayer
{
    public class TerminalsHeartBeat
    {
        public virtual int TerminalNodeId { get; set; }
        public virtual DateTime LastBeatTime { get; set; }
    }
}
