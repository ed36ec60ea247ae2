namespace Common.Constants
{
    /// <summary>States of a terminal user (UserProfile.Status) that keep it from logging in; the values of Status.</summary>
    public enum UserProfileStatus
    {
        New = 0,
        Active = 1,
        Locked = 2,
        DeActive = 3,
        LockedOut = 5
    }
}
