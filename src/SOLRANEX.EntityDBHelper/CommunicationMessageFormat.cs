/*
 * Describes a message format that may belong to a message type and is linked to the logs, hosts
 * and transaction types that use it. The constructor fills each of the three collections with an
 * empty HashSet, so code can add to them or loop over them on a new instance without a null check.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition

    public class CommunicationMessageFormat
    {
        public CommunicationMessageFormat()
        {
            this.CommunicationLogs = new HashSet<CommunicationLog>();
            this.Hosts = new HashSet<Host>();
            this.TransactionTypes = new HashSet<TransactionType1>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public Nullable<int> MessageTypeId { get; set; }

        public virtual CommuncationMessageType CommuncationMessageType { get; set; }
        public virtual ICollection<CommunicationLog> CommunicationLogs { get; set; }
        public virtual ICollection<Host> Hosts { get; set; }
        public virtual ICollection<TransactionType1> TransactionTypes { get; set; }
    }
    #endregion
}
