/*
 * Holds one message in a merchant request thread, with its text, date and optional user.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantRequestMessage
    {
        public long Id { get; set; }
        public string MessageDetails { get; set; }
        public System.DateTime MessageDate { get; set; }
        /// <summary>
        /// Nullable, so a message can exist without a user profile.
        /// </summary>
        public Nullable<int> UserId { get; set; }
        public int MerchantRequestId { get; set; }
    
        public virtual MerchantRequest MerchantRequest { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
