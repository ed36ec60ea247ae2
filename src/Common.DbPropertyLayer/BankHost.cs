/*
 * Maps a bank ID to a host reference ID. Id is a nullable long, so it can be unset before a value
 * is given.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BankHost
    {
        public virtual Nullable<long> Id { get; set; }
        public virtual int HostRefId { get; set; }
        public virtual int BankId { get; set; }
        public virtual Nullable<DateTime> CreateDate { get; set; }
    }
}
