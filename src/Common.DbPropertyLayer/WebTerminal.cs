/*
 * Holds a web terminal with its name, domain, merchant reference, host and node ids, soft-delete
 * flag, host and merchant names, and a PublicKey.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class WebTerminal
    {
        public WebTerminal()
        {
            
        }
        public virtual Int64 Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Domain { get; set; }
        /// <summary>
        /// MerchantRefId through IsDeleted, and PublicKey, are not virtual, so subclasses cannot
        /// override them.
        /// </summary>
        public decimal MerchantRefId { get; set; }
        public int HostId { get; set; }
        public int NodeId { get; set; }
        public bool IsDeleted { get; set; }
        public virtual string HostName { get; set; }
        public virtual string MerchantName { get; set; }
        public string PublicKey { get; set; }
    }
}
