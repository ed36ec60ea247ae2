/*
 * Maps an int response Code to its Description text.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionResponseCode
    {
        public int Code { get; set; }
        public string Description { get; set; }
    }
}
