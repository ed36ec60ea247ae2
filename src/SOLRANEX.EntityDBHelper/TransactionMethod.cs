/*
 * An int Id paired with a Describtion string.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionMethod
    {
        public int Id { get; set; }
        public string Describtion { get; set; }
    }
}
