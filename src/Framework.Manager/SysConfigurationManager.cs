/*
 * Static facade that sends every configuration lookup to one shared IConfiguration instance. Each
 * method forwards its key or bank id and returns the result as-is. Plain-key lookups have
 * overloads that also take a bank id. ReloadAllConfParameters is the one method that asks the
 * instance to refresh rather than read.
 */
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Framework.Interfaces;
using Framework.Manager.CUBE;

namespace Framework.Manager
{
    /// <summary>
    /// The configuration facade the operations call; it hands on to CubeConfigurationManager, which caches the
    /// ConfParameters table.
    /// </summary>
    public static class SysConfigurationManager
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every lookup, so all callers
        /// see the same data.
        /// </summary>
        private static readonly IConfiguration Configuration = new CubeConfigurationManager();

        public static string GetConfParameterValue(string key)
        {
            return Configuration.GetConfParameterValue(key);
        }

        /// <summary>
        /// Same lookup as the plain-key overload, but it also passes a possibly null bank id.
        /// </summary>
        public static string GetConfParameterValue(string key, long? bankId)
        {
            return Configuration.GetConfParameterValue(key, bankId);
        }

        public static bool GetConfParamBool(string key)
        {
            return Configuration.GetConfParamBool(key);
        }

        public static bool GetConfParamBool(string key, long? bankId)
        {
            return Configuration.GetConfParamBool(key, bankId);
        }

        /// <summary>
        /// Returns the whole ConfParameter record rather than its text, so callers read ParamValue
        /// themselves.
        /// </summary>
        public static ConfParameter GetDefaultCurrency(long bankId)
        {
            return Configuration.GetDefaultCurrency(bankId);
        }

        public static ConfParameter GetBankMDRExp(long bankId)
        {
            return Configuration.GetBankMDRExp(bankId);
        }

        public static ConfParameter GetMaintenanceMode()
        {
            return Configuration.GetMaintenanceMode();
        }

        public static ConfParameter GetSettlementMode(long bankId)
        {
            return Configuration.GetSettlementMode(bankId);
        }

        public static List<ConfParameter> GetSettlementModeForAllBanks()
        {
            return Configuration.GetSettlementModeForAllBanks();
        }

        /// <summary>
        /// Asks the shared instance to reload, so later lookups through this facade read the
        /// reloaded values.
        /// </summary>
        public static void ReloadAllConfParameters()
        {
            Configuration.ReloadAllConfParameters();
        }

        /// <summary>The server (address and port) that keeps the connection with the mVisa switch.</summary>
        public static System.Tuple<string, string> P2MmVisaTcpListener()
        {
            return Configuration.P2MmVisaTcpListener();
        }
    }
}
