/*
 * Adds a merchant reference id and a merchant id to the MerchantMDRExpTemplate fields.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantMDRExceptionalByBank : MerchantMDRExpTemplate
    {
        public virtual long MerchantRefID { get; set; }
        public virtual long MerchantID { get; set; }
    }
}
