/*
 * Logs an RRN string with its creation time under a long Id.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class mVisaAdvice
    {
        public virtual long Id { get; set; }
        public virtual string RRN { get; set; }
        public virtual DateTime CreationDate { get; set; }
    }
}
