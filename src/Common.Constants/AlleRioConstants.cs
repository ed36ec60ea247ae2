namespace Common.Constants
{
    public static class AlleRioConstants
    {
        /// <summary>Configuration parameter: the key of the HMAC of transaction notifications to AlleRio.</summary>
        public const string AlleRioNotificationSecretKey = "AlleRioNotificationSecretKey";
        public const string InvalidServiceCode = "Invalid AlleRio service code";
    }
}
