/*
 * Holds one email recipient entry: a user id, the user name and full name, a role name, an email
 * address, and an EmailType code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SupportTicketGetListOfEmailRecipients
    {
        public virtual Int32 UserId { get; set; }
        public virtual string UserName { get; set; }
        public virtual string FullName { get; set; }
        public virtual string RoleName { get; set; }
        public virtual string Email { get; set; }
        public virtual Int32 EmailType { get; set; }

    }
}
