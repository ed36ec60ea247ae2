/*
 * Stores a token string against an original transaction id, with an optional creation time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionsToken
    {
        public long TransactionsTokenId { get; set; }
        public long OriginalTrxnId { get; set; }
        public string Token { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
    }
}
