/*
 * Names an aggregator type; its constructor starts AggregatorAccounts empty so accounts of this
 * type can be added at once.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AggregatorType
    {
        public AggregatorType()
        {
            AggregatorAccounts = new HashSet<AggregatorAccount>();
        }

        public long Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<AggregatorAccount> AggregatorAccounts { get; set; }
    }
}
