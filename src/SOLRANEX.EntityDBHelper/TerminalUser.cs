/*
 * A user id and password string for the terminal with TerminalNodeId, with an optional active flag
 * and optional insertion and last update times.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalUser
    {
        public long Id { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public int TerminalNodeId { get; set; }
        public Nullable<System.DateTime> InsertionDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
    }
}
