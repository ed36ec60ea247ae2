/*
 * Holds a user's membership record: creation and confirmation state, the stored password and salt,
 * a failure count with the last failure date, and a password verification token with its expiry.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class WebPagesMembership
    {
        public virtual int UserId { get; set; }
        public virtual Nullable<DateTime> CreateDate { get; set; }
        public virtual string ConfirmationToken { get; set; }
        public virtual Nullable<bool> IsConfirmed { get; set; }
        public virtual Nullable<DateTime> LastPasswordFailureDate { get; set; }
        /// <summary>
        /// This is a plain int, so a new record starts at zero failures while
        /// LastPasswordFailureDate stays null.
        /// </summary>
        public virtual int PasswordFailuresSinceLastSuccess { get; set; }
        public virtual string Password { get; set; }
        public virtual Nullable<DateTime> PasswordChangedDate { get; set; }
        public virtual string PasswordSalt { get; set; }
        public virtual string PasswordVerificationToken { get; set; }
        public virtual Nullable<DateTime> PasswordVerificationTokenExpirationDate { get; set; }
    }
}
