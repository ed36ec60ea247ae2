/*
 * Records one BIN value for a host: HostRefID has the same name and int type as Host.HostRefID and
 * sits beside the Host navigation, whose HostBINs collection is the other side.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class HostBIN
    {
        public long Id { get; set; }
        public int HostRefID { get; set; }
        public int BIN { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
    
        public virtual Host Host { get; set; }
    }
}
