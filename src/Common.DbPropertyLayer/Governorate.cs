/*
 * Simple lookup row with an int Id and a name.
 */
namespace Common.DbPropertyLayer
{
    public class Governorate
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
