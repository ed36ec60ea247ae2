/*
 * Holds a merchant category as an int Id and a CatName.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantCategoryCode
    {
        public virtual int Id { get; set; }
        public virtual string CatName { get; set; }
    }
}
