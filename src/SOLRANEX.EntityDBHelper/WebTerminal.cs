/*
 * Web terminal row: name and domain, the merchant, host and node it belongs to, their names, a
 * public key and a deleted flag.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class WebTerminal
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
        public decimal MerchantRefId { get; set; }
        public int HostId { get; set; }
        public int NodeId { get; set; }
        public bool IsDeleted { get; set; }
        public string HostName { get; set; }
        public string MerchantName { get; set; }
        public string PublicKey { get; set; }
    }
}
