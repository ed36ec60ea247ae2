/*
 * Declares how configuration parameters are read: by key, system-wide or for one bank, as text or
 * as a boolean, plus named parameters such as the cutover, logoff, maintenance and settlement
 * modes.
 */
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;

namespace Framework.Interfaces
{
    /// <summary>
    /// Reads the configuration parameters (system-wide and per bank).
    /// </summary>
    public interface IConfiguration
    {
        string GetConfParameterValue(string key);
        string GetConfParameterValue(string key, long? bankId);
        bool GetConfParamBool(string key);
        bool GetConfParamBool(string key, long? bankId);
        List<ConfParameter> GetConfParametersByBank(long? bankId);
        ConfParameter GetBankMDRExp(long bankId);
        ConfParameter GetCutoverNPS();
        ConfParameter GetCutoverNPG();
        ConfParameter GetCutoverAFS();
        ConfParameter GetMerchantAppName(long bankId);
        ConfParameter GetDefaultCurrency(long bankId);
        /// <summary>
        /// Item1 holds the listener's IP address and Item2 its port, both as text.
        /// </summary>
        Tuple<string, string> P2MmVisaTcpListener();
        void ReloadAllConfParameters();
        ConfParameter GetNPSListnerEnabled();
        ConfParameter GetNPSIsLogoff();
        ConfParameter GetAFSIsLogoff();
        ConfParameter GetNPGIsLogoff();
        bool EnableMultiRefundTransactionPerBank(long bankId);
        /// <summary>
        /// The operation base treats a null parameter, or a ParamValue that does not parse as true,
        /// as mode off.
        /// </summary>
        ConfParameter GetMaintenanceMode();
        ConfParameter GetSettlementMode(long bankId);
        List<ConfParameter> GetSettlementModeForAllBanks();
    }
}
