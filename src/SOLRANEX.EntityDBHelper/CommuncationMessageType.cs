/*
 * Names a message type, gives it a label, and gathers the communication logs, hosts and message
 * formats that refer to it.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System.Collections.Generic;
    
    public class CommuncationMessageType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
    
        public virtual ICollection<CommunicationLog> CommunicationLogs { get; set; }
        public virtual ICollection<Host> Hosts { get; set; }
        public virtual ICollection<CommunicationMessageFormat> CommunicationMessageFormats { get; set; }

        /// <summary>
        /// All three collections start as empty HashSets, so none is null on a new instance.
        /// </summary>
        public CommuncationMessageType()
        {
            this.CommunicationLogs = new HashSet<CommunicationLog>();
            this.Hosts = new HashSet<Host>();
            this.CommunicationMessageFormats = new HashSet<CommunicationMessageFormat>();
        }
    }
}
