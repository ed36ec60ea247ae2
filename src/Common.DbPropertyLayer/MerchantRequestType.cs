/*
 * Holds a request type as an int Id and a RequestName.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantRequestType
    {
        public virtual int Id { get; set; }
        public virtual string RequestName { get; set; }
    }
}
