namespace Common.Constants
{
    /// <summary>
    /// States of a user (UserProfile.Status).
    /// </summary>
    public enum Status
    {
        NotActive = 0,
        Active = 1,
        Blocked = 2,
        Dormant = 3,
        Expired = 4
    }
}
