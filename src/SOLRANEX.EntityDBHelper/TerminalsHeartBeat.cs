/*
 * Pairs a terminal node id with a LastBeatTime that is never null.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalsHeartBeat
    {
        public int TerminalNodeId { get; set; }
        public System.DateTime LastBeatTime { get; set; }
    }
}
