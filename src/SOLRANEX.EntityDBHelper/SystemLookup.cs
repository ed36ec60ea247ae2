/*
 * A name and value pair, both strings, stored under an int Id.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SystemLookup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
