/*
 * Links a terminal node to a terminal template by their integer ids.
 */
namespace Common.DbPropertyLayer
{
    public class TerminalAssignedTemplate
    {
        public virtual int Id { get; set; }
        public virtual int TerminalNodeId { get; set; }
        public virtual int TerminalTemplateId { get; set; }
    }
}
