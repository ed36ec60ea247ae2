/*
 * Links one card BIN to a host reference id, with an optional creation date.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class HostBINs
    {
        public virtual long Id { get; set; }
        public virtual int HostRefID { get; set; }
        public virtual int BIN { get; set; }
        public virtual DateTime? CreateDate { get; set; }

    }
}
