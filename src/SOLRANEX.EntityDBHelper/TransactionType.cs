/*
 * An int Id with a Description string for one transaction type.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionType
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
