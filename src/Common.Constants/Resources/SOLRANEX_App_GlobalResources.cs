/*
 * Reads deployment settings by key from an embedded resource through one shared ResourceManager.
 * Each property looks its key up again on every access.
 */
using System.Resources;

namespace Common.Constants.Resources
{
    /// <summary>
    /// The deployment's settings in SOLRANEX_App_GlobalResources.resx.
    /// </summary>
    public static class SOLRANEX_App_GlobalResources
    {
        public static readonly ResourceManager ResourceManager =
            new ResourceManager("Common.Constants.Resources.SOLRANEX_App_GlobalResources", typeof(SOLRANEX_App_GlobalResources).Assembly);

        public static string EnvironmentName
        {
            get { return ResourceManager.GetString("EnvironmentName"); }
        }

        public static string IsLibya
        {
            get { return ResourceManager.GetString("IsLibya"); }
        }

        public static string IsIXNETRO
        {
            get { return ResourceManager.GetString("IsIXNETRO"); }
        }

        /// <summary>
        /// bool.Parse accepts only "true" or "false", in any case. A missing key makes GetString
        /// return null, which throws ArgumentNullException; any other text throws FormatException.
        /// </summary>
        public static bool CreateTerminalWithoutUser
        {
            get { return bool.Parse(ResourceManager.GetString("CreateTerminalWithoutUser")); }
        }
    }
}
