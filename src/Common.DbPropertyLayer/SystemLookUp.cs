/*
 * Stores a lookup entry as an id with a name and a value.
 */
namespace Common.DbPropertyLayer
{
    public class SystemLookUp
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
    }
}
