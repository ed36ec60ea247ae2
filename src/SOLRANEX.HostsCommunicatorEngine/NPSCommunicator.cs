using System;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The NPS switch as the middleware knows it: the date of its last cutover.</summary>
    public class NPSCommunicator : HostsCommunicatorWithVariables
    {
        public static NPSCommunicator Instance { get; } = new NPSCommunicator();

        /// <summary>
        /// The constructor is private; Instance is the one object the process shares.
        /// </summary>
        private NPSCommunicator()
        {
        }

        /// <summary>The business date the switch last cut over to.</summary>
        public DateTime CutoverDate { get; set; }
    }
}
