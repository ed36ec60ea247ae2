/*
 * Lookup row for a message type: an int id, a Name and a Label.
 */
namespace Common.DbPropertyLayer
{
    public class CommuncationMessageType
    {
        public CommuncationMessageType()
        {
        }
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Label { get; set; }
    }
}
