namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class BatchModuleConstants
    {
        public const string BatchActionName = "Batch";
        public const string BatchControllerName = "Batch";
    }
}
