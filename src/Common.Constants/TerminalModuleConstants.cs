namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class TerminalModuleConstants
    {
        public const string Cashier = "Cashier";
        public const string TerminalTypeEnum = "Terminal Type Enum";
        public const string TerminalsInActive = "The terminal is inactive.";
        public const string ValueAddedActionName = "ValueAdded";
        public const string ValueAddedMenuTitle = "Value Added";
    }
}
