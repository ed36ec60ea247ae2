namespace Common.DbPropertyLayer
{
    public class TerminalType
    {
        public virtual int Id { get; set; }
        public virtual string TypeName { get; set; }
        public virtual int? TerminalTemplate_Id { get; set; }
        public virtual bool? InvetoryAllowed { get; set; }
    }
}
