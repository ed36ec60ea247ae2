/*
 * Holds a currency row with a short Id, two description strings and an int count of decimal
 * places.
 */
namespace Common.DbPropertyLayer
{
    public class Currency
    {
        public virtual short Id { get; set; }
        public virtual string Describtion { get; set; }
        public virtual int DecimalPlace { get; set; }
        public virtual string DescriptionAr { get; set; }
    }
}
