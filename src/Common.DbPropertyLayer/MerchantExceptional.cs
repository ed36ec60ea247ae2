/*
 * One MDR exception entry for a merchant, by channel and terminal type, with range, flat,
 * percentage, limits, rule and MDR type, all stored as text except TypeId.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantExceptional
    {
        public virtual string MerchantId { get; set; }
        public virtual string Channel { get; set; }
        public virtual string TerminalType { get; set; }
        /// <summary>
        /// From and To are strings, so they must be parsed before comparison, because as text "9"
        /// sorts after "10".
        /// </summary>
        public virtual string From { get; set; }
        public virtual string To { get; set; }
        public virtual string Flat { get; set; }
        public virtual string Percentage { get; set; }
        public virtual string MinLimits { get; set; }
        public virtual string MaxLimits { get; set; }
        public virtual string Rule { get; set; }
        public virtual string MDRType { get; set; }

        public virtual int TypeId { get; set; }
    }
}
