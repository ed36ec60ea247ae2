/*
 * Holds one rate rule for a settlement and a terminal type: a type code, a value, a flat part and
 * min and max limits.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantMDR
    {
        public long Id { get; set; }
        public int MDRType { get; set; }
        public decimal MDRValue { get; set; }
        /// <summary>
        /// Both limits are plain decimals, so a new instance holds 0 for each until it is set.
        /// </summary>
        public decimal MaxMDRLimits { get; set; }
        public decimal MinMDRLimits { get; set; }
        public int MerchantSettlement_Id { get; set; }
        public Nullable<decimal> MDRFlat { get; set; }
        public int TerminalTypeId { get; set; }
    
        public virtual MerchantSettlement MerchantSettlement { get; set; }
        public virtual TerminalType TerminalType { get; set; }
    }
}
