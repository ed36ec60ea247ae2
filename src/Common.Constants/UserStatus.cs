namespace Common.Constants
{
    /// <summary>
    /// States of a user (UserProfile.Status); the same values as Status.
    /// </summary>
    public enum UserStatus
    {
        NotActiveYet = 0,
        Active = 1,
        Blocked = 2,
        BlockedAccount = 2,
        DromantAccount = 3,
        DormantAccount = 3,
        ExpiredAccount = 4
    }
}
