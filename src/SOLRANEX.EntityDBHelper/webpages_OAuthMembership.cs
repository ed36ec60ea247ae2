/*
 * Links an external login, by provider and provider user id, to a user.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class webpages_OAuthMembership
    {
        public string Provider { get; set; }
        public string ProviderUserId { get; set; }
        public int UserId { get; set; }
    }
}
