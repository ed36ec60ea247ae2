/*
 * A lookup row pairing an int Id with a Name for ticket creators.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SupportTicketCreatorType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
