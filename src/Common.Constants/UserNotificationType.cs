namespace Common.Constants
{
    /// <summary>
    /// How a user receives the login verification code (UserProfile.NotificationMethod).
    /// </summary>
    public enum UserNotificationType
    {
        Default = 0,
        SMS = 1,
        Email = 2,
        Both = 3
    }
}
