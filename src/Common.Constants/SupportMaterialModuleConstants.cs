namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class SupportMaterialModuleConstants
    {
        public const string SupportMaterialActionName = "SupportMaterial";
        public const string SupportMaterialControllerName = "SupportMaterial";
    }
}
