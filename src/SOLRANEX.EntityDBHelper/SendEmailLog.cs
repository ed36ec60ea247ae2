/*
 * Records an email address against a transaction id, with an optional request time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SendEmailLog
    {
        public long Id { get; set; }
        public string Email { get; set; }
        public long TxnId { get; set; }
        public Nullable<System.DateTime> RequestDateTime { get; set; }
    }
}
