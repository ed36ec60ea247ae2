/*
 * Entity row that records a script name together with the date it was created.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class C_DbVersion
    {
        public long Id { get; set; }
        public System.DateTime CreationDate { get; set; }
        public string ScriptName { get; set; }
    }
}
