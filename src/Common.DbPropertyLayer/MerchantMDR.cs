/*
 * Holds one MDR entry for a merchant settlement and terminal type: a type code, a value, a flat
 * amount, and the minimum and maximum limits.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class MerchantMDR
    {
        public virtual Int64 Id { get; set; }
        public virtual Int32 MDRType { get; set; }
        public virtual decimal MDRValue { get; set; }
        public virtual decimal MaxMDRLimits { get; set; }
        public virtual decimal MinMDRLimits { get; set; }
        public virtual Int32 MerchantSettlement_Id { get; set; }
        public virtual decimal MDRFlat { get; set; }
        public virtual Int32 TerminalTypeId { get; set; }
    }
}
