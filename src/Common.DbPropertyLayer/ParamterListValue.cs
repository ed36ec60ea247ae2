/*
 * Holds one value and label for a list, linked to a parameter by the nullable ParameterId.
 */
namespace Common.DbPropertyLayer
{
    public class ParamterListValue
    {
        public virtual int Id { get; set; }
        public virtual int? ParameterId { get; set; }
        public virtual string Value { get; set; }
        public virtual string Label { get; set; }
    }
}
