namespace Common.Constants
{
    /// <summary>
    /// Controller, action and title of portal menu items (table Menus).
    /// </summary>
    public static class SurveyConstants
    {
        public const string ActionName = "Index";
        public const string ControllerName = "Survey";
        public const string Title = "Title";
    }
}
