/*
 * Holds a login for a terminal node: user id, password, an optional active flag, and optional
 * insertion and last update times.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TerminalUser
    {
        public virtual long Id { get; set; }
        public virtual string UserId { get; set; }
        public virtual string Password { get; set; }
        public virtual bool? IsActive { get; set; }
        public virtual int TerminalNodeId { get; set; }
        public virtual System.DateTime? InsertionDate { get; set; }
        public virtual System.DateTime? LastUpdateDate { get; set; }
    }
}
