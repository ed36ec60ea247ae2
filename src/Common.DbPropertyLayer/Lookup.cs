/*
 * Pairs a display name with a string value, and neither property is virtual.
 */
using System.Linq;

namespace Common.DbPropertyLayer
{
    public class Lookup
    {
        public string DisplayName { get; set; }
        public string Value { get; set; }
    }
}
