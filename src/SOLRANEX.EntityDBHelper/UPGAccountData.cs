/*
 * Account settings with ids, key strings, terminal ids and enable flags, an IsDeleted flag, an
 * optional creation date and the Merchants that use it, a set that starts empty.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class UPGAccountData
    {
        public UPGAccountData()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public long UPGMerchantId { get; set; }
        public string SecretKey { get; set; }
        public string SecureKeyForUPG { get; set; }
        public string WebTerminalId { get; set; }
        public string MerchantIdTahweel { get; set; }
        public string DigitalQRTerminalId { get; set; }
        /// <summary>
        /// The enable flags are plain bools and are false on a new object until set.
        /// </summary>
        public bool IsmVisaEnabled { get; set; }
        public bool IsMeezaDigitalEnabled { get; set; }
        public bool IsDigitalQR { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
