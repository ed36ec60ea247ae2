/*
 * Holds one set of connection details (TranportalID, password, resource key, URL, IV) and the
 * merchants that use it.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System.Collections.Generic;
    
    public class BenefitAccount
    {
        public int Id { get; set; }
        public string TranportalID { get; set; }
        public string Password { get; set; }
        public string ResourceKey { get; set; }
        public string URL { get; set; }
        public string IV { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }

        /// <summary>
        /// Merchants starts as an empty HashSet.
        /// </summary>
        public BenefitAccount()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    }
}
