/*
 * Holds one named, labelled entry with an int Id and two nullable int links, TableParamterId and
 * ColId.
 */
namespace Common.DbPropertyLayer
{
    public class DefinedTable
    {
        public virtual int Id { get; set; }
        public virtual int? TableParamterId { get; set; }
        public virtual int? ColId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Label { get; set; }

    }
}
