/*
 * Lookup row for a message format with Name and Label, optionally tied to a message type by
 * MessageTypeId.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class CommunicationMessageFormat
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Label { get; set; }
        public virtual Nullable<int> MessageTypeId { get; set; }
    }
}
