/*
 * A state within a country, tied to it by CountryId and Country, holding its cities and merchants.
 * The constructor sets both collections to empty HashSets so a new instance can be filled without
 * null checks.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition

    public class CountryState
    {
        public CountryState()
        {
            this.StateCities = new HashSet<StateCity>();
            this.Merchants = new HashSet<Merchant>();
        }

        public long Id { get; set; }
        public string Name { get; set; }
        public long CountryId { get; set; }

        public virtual Country Country { get; set; }
        public virtual ICollection<StateCity> StateCities { get; set; }
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
    #endregion
}
