/*
 * Pairs an id with a name for a kind of support ticket creator.
 */
namespace Common.DbPropertyLayer
{
    public class SupportTicketCreatorType
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
