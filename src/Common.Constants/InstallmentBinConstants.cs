namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class InstallmentBinConstants
    {
        public const string InstallmentBinActionName = "InstallmentBin";
        public const string InstallmentBinControllerName = "InstallmentBin";
    }
}
