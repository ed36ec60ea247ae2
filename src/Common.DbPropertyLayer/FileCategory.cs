/*
 * Holds a file category as an int Id and a Name.
 */
namespace Common.DbPropertyLayer
{
    public class FileCategory
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
