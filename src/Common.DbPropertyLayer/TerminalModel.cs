/*
 * Names a terminal model and can tie it to a terminal template and a terminal type by id.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TerminalModel
    {
        public TerminalModel()
        { }
         public virtual int Id { get; set; }
        public virtual string ModelName { get; set; }
        public virtual Nullable<int> TerminalTemplate_Id { get; set; }
        public virtual Nullable<int> TerminalTypeId { get; set; }
    }
}
