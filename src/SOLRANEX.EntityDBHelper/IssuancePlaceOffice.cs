/*
 * A named office tied to exactly one Governorate through the non-nullable GovernorateId.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class IssuancePlaceOffice
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int GovernorateId { get; set; }
    
        public virtual Governorate Governorate { get; set; }
    }
}
