namespace Common.Constants
{
    /// <summary>
    /// Names of the environments a deployment declares (resource SOLRANEX_App_GlobalResources.EnvironmentName).
    /// </summary>
    public enum EnvironmentName
    {
        Dev,
        DEV,
        Development,
        TEST,
        UPGTest,
        Designer,
        App,
        Live,
        LIVE,
        Prod,
        Production
    }
}
