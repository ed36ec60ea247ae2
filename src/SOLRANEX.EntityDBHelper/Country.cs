/*
 * A country with its ISO code, name and phone code, owning its states and linked merchants. The
 * constructor starts both collections as empty HashSets, so they are not null on a new instance.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition

    public class Country
    {
        public Country()
        {
            this.CountryStates = new HashSet<CountryState>();
            this.Merchants = new HashSet<Merchant>();
        }

        public long Id { get; set; }
        public string Iso { get; set; }
        public string Name { get; set; }
        public string PhoneCode { get; set; }

        public virtual ICollection<CountryState> CountryStates { get; set; }
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
    #endregion
}
