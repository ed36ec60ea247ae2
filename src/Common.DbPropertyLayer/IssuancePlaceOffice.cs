/*
 * Office row with an Id and a name, linked to a governorate through GovernorateId.
 */
namespace Common.DbPropertyLayer
{
    public class IssuancePlaceOffice
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual int GovernorateId { get; set; }
    }
}
