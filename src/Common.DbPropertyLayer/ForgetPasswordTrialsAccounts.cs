/*
 * Logs one forgotten-password attempt: user name, mobile number and creation time.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ForgetPasswordTrialsAccounts
    {
        public long Id { get; set; }

        public string UserName { get; set; }

        public string UserMobileNumber { get; set; }

        public DateTime DateTimeCreated { get; set; }

        /// <summary>
        /// The code is stored as a long, so any leading zeros are not kept.
        /// </summary>
        public long OtpCode { get; set; }

    }
}
