/*
 * Holds one MDR setting for a merchant id string and terminal type: a value, min and max limits, a
 * flat amount and an int MDRType.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantMDRAndExceptional
    {
        public virtual string MerchantId { get; set; }
        public virtual decimal MDRValue { get; set; }
        public virtual decimal MaxMDRLimits { get; set; }
        public virtual decimal MinMDRLimits { get; set; }
        public virtual decimal MDRFlat { get; set; }
        public virtual string TerminalType { get; set; }
        public virtual int MDRType { get; set; }
    }
}
