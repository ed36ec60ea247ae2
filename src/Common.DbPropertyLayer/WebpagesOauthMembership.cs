/*
 * Links an external login, given by Provider and ProviderUserId, to a local UserId. Equality and
 * hashing use only the provider pair, so two instances for the same external login compare equal
 * whatever UserId they hold.
 */
namespace Common.DbPropertyLayer
{
    public class WebpagesOauthMembership
    {
        public virtual string Provider { get; set; }
        public virtual string ProviderUserId { get; set; }
        public virtual int UserId { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var objAsCity = obj as WebpagesOauthMembership;

            if (objAsCity == null) return false;
            else if (Provider == objAsCity.Provider && ProviderUserId == objAsCity.ProviderUserId)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            // Provider and ProviderUserId must be non-null here, because GetHashCode is called on
            // each of them. Multiplying by 397 wraps on overflow in the default unchecked context.
            hash = (hash * 397) ^ Provider.GetHashCode();
            hash = (hash * 397) ^ ProviderUserId.GetHashCode();
            return hash;
        }
    }
}
