/*
 * Holds an action code with its description and an approval flag.
 */
namespace Common.DbPropertyLayer
{
    public class ActionCodeMada
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual bool IsApproved { get; set; }
    }
}
