/*
 * Holds settings for one account as strings under a long Id: a TranportalID, password, resource
 * key, URL and IV.
 */
namespace Common.DbPropertyLayer
{
    public class BenefitAccount
    {
        public virtual long Id { get; set; }

        public virtual string TranportalID { get; set; }

        public virtual string Password { get; set; }

        public virtual string ResourceKey { get; set; }

        public virtual string URL { get; set; }

        public virtual string IV { get; set; }
    }
}
