/*
 * Holds one mobile money account's number, USSD text, API user and a set of feature flags, plus
 * the merchants that use it.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MoMoPayAccount
    {
        public MoMoPayAccount()
        {
            // Starts empty so merchants can be attached at once.
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public string MomoPayMobileNumber { get; set; }
        /// <summary>
        /// Each flag is a plain bool, so a new account has every feature off until it is set.
        /// </summary>
        public bool IsMaster { get; set; }
        public bool IsDelivery { get; set; }
        public bool IsCommission { get; set; }
        public bool AllowTransferCommissionAmount { get; set; }
        public bool IsLogisticFees { get; set; }
        public bool EnableMomoQRGenerator { get; set; }
        public string USSD { get; set; }
        public string APIUserId { get; set; }
        public string APIUserPassword { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
