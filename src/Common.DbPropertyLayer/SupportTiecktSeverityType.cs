/*
 * Pairs an id with a name for a support ticket severity level.
 */
namespace Common.DbPropertyLayer
{
    public class SupportTiecktSeverityType
    {

        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
