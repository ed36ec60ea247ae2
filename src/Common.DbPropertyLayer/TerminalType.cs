/*
 * Names a terminal type with an optional default template id and an optional InvetoryAllowed flag,
 * and keeps two terminal type ids as constants.
 */
namespace Common.DbPropertyLayer
{
    public class TerminalType
    {
        public virtual int Id { get; set; }
        public virtual string TypeName { get; set; }
        public virtual int? TerminalTemplate_Id { get; set; }
        public virtual bool? InvetoryAllowed { get; set; }
        // Terminal type ids of the AMAN POS terminals
        public const int POS_AMAN = 113;
        public const int POS_AMAN_Proprietary_Library = 114;
    }
}
