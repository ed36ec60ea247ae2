/*
 * Holds a UI tab's name, title and DisplayOrder. DisplayOrder is a string, so ordering by it is
 * textual, which puts "10" before "2".
 */
namespace Common.DbPropertyLayer
{
    public class ParamterUiTab
    {
        public virtual int Id { get; set; }
        public virtual string TabName { get; set; }
        public virtual string TabTitle { get; set; }
        public virtual string DisplayOrder { get; set; }
    }
}
