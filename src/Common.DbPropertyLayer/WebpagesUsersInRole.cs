/*
 * Links a user to a role. Equals and GetHashCode treat the UserId and RoleId pair as the identity,
 * so instances with the same pair compare equal.
 */
namespace Common.DbPropertyLayer
{
    public class WebpagesUsersInRole
    {

        public virtual int UserId { get; set; }
        public virtual int RoleId { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var objAsCity = obj as WebpagesUsersInRole;

            if (objAsCity == null) return false;
            else if (UserId == objAsCity.UserId && RoleId == objAsCity.RoleId)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            // int.GetHashCode returns the value itself. With UserId 5 and RoleId 2 the result is
            // ((T*397)^5)*397^2, where T is the type's hash.
            hash = (hash * 397) ^ UserId.GetHashCode();
            hash = (hash * 397) ^ RoleId.GetHashCode();

            return hash;
        }
    }
}
