/*
 * Serves configuration parameters from one list that is loaded from the database on first read
 * through AllConfParameters and shared by every instance, because the backing field is static.
 * GetConfParameterValue looks up a key for a bank, falls back to the system row whose BankId is
 * null, and decrypts values flagged as encrypted; the boolean helpers parse its result. The other
 * getters each pick rows by a fixed key and scope, returning the raw ConfParameter or null.
 * Database changes are seen only after ReloadAllConfParameters clears and refills the list.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Framework.Interfaces;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using System.Collections.Generic;
using System.Linq;

namespace Framework.Manager.CUBE
{
    internal class CubeConfigurationManager : IConfiguration
    {

        /// <summary>
        /// Null means not loaded yet, and the next read of AllConfParameters queries the database.
        /// </summary>
        private static List<ConfParameter> _allConfParameters;

        /// <summary>
        /// Returns System-wide ConfParameter value
        /// </summary>
        /// <param name="key">ConfParam key</param>
        /// <returns></returns>
        public string GetConfParameterValue(string key)
        {
            // Passing null makes this a system-only lookup, so the bank-to-system fallback branch
            // is never taken.
            return GetConfParameterValue(key, null);
        }

        /// <summary>
        /// Returns System / Bank-specific ConfParameter value
        /// </summary>
        /// <param name="key">ConfParam key</param>
        /// /// <param name="bankId">Configurable BankId, if passed null means System/Host / Environment variable specific</param>
        /// <returns></returns>
        public string GetConfParameterValue(string key,long? bankId)
        {
            // Stays empty when the key is null or empty, when the list is null, or when no row
            // matches, so callers cannot tell a missing parameter from an empty value.
            string returnValue = string.Empty; 

                // get cached values
                var cachedConfParameters = AllConfParameters;

                if (cachedConfParameters != null && !string.IsNullOrEmpty(key))
                {
                    //check for workflow-configuration first
                    ConfParameter workflowConfParameter = cachedConfParameters.FirstOrDefault(p => p.BankId == bankId && p.ParamKey == key);
                    if (workflowConfParameter!=null)
                    {
                        // Encrypted values are decrypted with RC5DataEncryption before they are
                        // returned; plain values are returned as stored.
                        return workflowConfParameter.IsEncrypted ? RC5DataEncryption.DecryptData(workflowConfParameter.ParamValue) : workflowConfParameter.ParamValue;
                    }
                    //check for system-configuration if not found in workflow-configuration
                    if (bankId != null)
                    {
                        ConfParameter systemConfParameter = cachedConfParameters.FirstOrDefault(p => p.BankId == null && p.ParamKey == key);
                        if (systemConfParameter != null)
                        {
                            return systemConfParameter.IsEncrypted ? RC5DataEncryption.DecryptData(systemConfParameter.ParamValue) : systemConfParameter.ParamValue;
                        }
                    }
                }

            return returnValue;
        }

        /// <summary>
        /// Returns Boolean value of a conf parameter
        /// </summary>
        /// <param name="key">Config Param Key</param>
        /// <returns></returns>
        public bool GetConfParamBool(string key)
        {
            // A case-insensitive "true" gives true. An empty, missing or unparseable value such as
            // "1" or "yes" leaves returnValue false, because TryParse writes false on failure.
            string confParamValue = GetConfParameterValue(key,null);
            bool returnValue;
            bool.TryParse(confParamValue, out returnValue);
            return returnValue;
        }

        /// <summary>
        /// Returns Boolean value of a conf parameter
        /// </summary>
        /// <param name="key">Config Param Key</param>
        /// <returns></returns>
        public bool GetConfParamBool(string key, long? bankId)
        {
            // Same parsing as above, but the value comes from the bank row or, failing that, from
            // the system row.
            string confParamValue = GetConfParameterValue(key, bankId);
            bool returnValue;
            bool.TryParse(confParamValue, out returnValue);
            return returnValue;
        }

        /// <summary>
        /// Gets list of bank-specific conf parameters (used by admin portal only)
        /// </summary>
        /// <param name="bankId"></param>
        /// <returns></returns>
        public List<ConfParameter> GetConfParametersByBank(long? bankId)
        {
            // Null is returned only when the list itself is null; otherwise the result may be
            // empty. System rows are excluded, and a null bankId returns non-system rows that have
            // no bank.
            List<ConfParameter> returnValue = null;
            List<ConfParameter> cachedConfParameters = AllConfParameters;
            if (cachedConfParameters != null)
                returnValue = cachedConfParameters.Where(p => p.BankId == bankId && !p.IsSystem)
                    .ToList();
            return returnValue;
        }

        public ConfParameter GetBankMDRExp(long bankId)
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                // Only non-system rows for this exact bank match. Unlike GetConfParameterValue
                // there is no system fallback, and ParamValue is returned as stored, without
                // decryption.
                returnValue = AllConfParameters.FirstOrDefault(s => !s.IsSystem && s.ParamKey == ConfParameterConstants.IsMDRExceptional && s.BankId == bankId);
            }

            return returnValue;
        }
        public ConfParameter GetCutoverNPS()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                // The cutover getters match only system rows with no bank, and return the row
                // itself, so callers read ParamValue as stored.
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.CutoverNPSEnvVar && s.BankId == null);
            }

            return returnValue;
        }
        public ConfParameter GetCutoverNPG()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.CutoverNPGEnvVar && s.BankId == null);
            }

            return returnValue;
        }
        public ConfParameter GetCutoverAFS()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.CutoverAFSEnvVar && s.BankId == null);
            }

            return returnValue;
        }

        public ConfParameter GetMerchantAppName(long bankId)
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                // No IsSystem filter here, so a system row or a non-system row for this bank can
                // match, whichever comes first.
                returnValue = AllConfParameters.FirstOrDefault(s => s.ParamKey ==  ConfParameterConstants.MerchantAppName && s.BankId == bankId);
            }

            return returnValue;
        }
        public ConfParameter GetDefaultCurrency(long bankId)
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.ParamKey == ConfParameterConstants.DefaultCurrencyCode  && s.BankId == bankId);
            }

            return returnValue;
        }
        public System.Tuple<string, string> P2MmVisaTcpListener()
        {
            // Each part stays an empty string when its row is missing.
            string mVisaIP = string.Empty;
            string mVisaPort = string.Empty;

            if (AllConfParameters != null)
            {
                // BankId is not filtered, so the first system row with this key is used whatever
                // its bank, and its value is taken as stored.
                var mVisaIpCP = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == mVisaConstants.P2MmVisaTcpListenerIP);
                if (mVisaIpCP != null)
                {
                    mVisaIP = mVisaIpCP.ParamValue;
                }

                var mVisaPortCP = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == mVisaConstants.P2MmVisaTcpListenerPort);
                if (mVisaPortCP != null)
                {
                    mVisaPort = mVisaPortCP.ParamValue;
                }
            }
            // Item1 holds the IP and Item2 the port, both as unparsed strings.
            return new System.Tuple<string, string>(mVisaIP, mVisaPort);
        }

        private static List<ConfParameter> AllConfParameters
        {
            get
            {
                // If the helper returns null, the field stays null and the next read queries the
                // database again.
                if (_allConfParameters == null)
                {
                    var loadFromDb = ConfParamDBHelper.GetAllConfParameters();
                    _allConfParameters = loadFromDb;
                }
                return _allConfParameters;
            }

            set
            {
                _allConfParameters = value;
            }
        }

        public void ReloadAllConfParameters()
        {
            // Clearing the field and then reading the property forces the database query now
            // rather than on the next lookup.
            AllConfParameters = null;
            var cachedConfParameters =AllConfParameters; //reload
        }
        /// <summary>
        /// Like the cutover getters, this and the next three logoff getters match only system rows
        /// with no bank.
        /// </summary>
        public ConfParameter GetNPSListnerEnabled()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.NPSListnerEnabled && s.BankId == null);
            }

            return returnValue;
        }
        public ConfParameter GetNPSIsLogoff()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.NPSIsLogoff && s.BankId == null);
            }

            return returnValue;
        }
        public ConfParameter GetAFSIsLogoff()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.AFSIsLogoff && s.BankId == null);
            }

            return returnValue;
        }

        public ConfParameter GetNPGIsLogoff()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.NPGIsLogoff && s.BankId == null);
            }

            return returnValue;
        }

        public bool EnableMultiRefundTransactionPerBank(long bankId)
        {
            var returnValue = false;
            if (AllConfParameters != null)
            {
                // Only a non-system row for this exact bank is used; a missing row or an
                // unparseable value yields false.
                var item = AllConfParameters.FirstOrDefault(s => !s.IsSystem && s.ParamKey == ConfParameterConstants.EnableMultiRefundTransactionPerBank && s.BankId == bankId);
                if(item != null)
                {
                    bool.TryParse(item.ParamValue, out returnValue);
                }
            }
            return returnValue;
        }
        public ConfParameter GetMaintenanceMode()
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                // The maintenance flag comes only from a system row with no bank and is returned
                // unparsed.
                returnValue = AllConfParameters.FirstOrDefault(s => s.IsSystem && s.ParamKey == ConfParameterConstants.MaintenanceMode && s.BankId == null);
            }

            return returnValue;
        }

        public ConfParameter GetSettlementMode(long bankId)
        {
            ConfParameter returnValue = null;
            if (AllConfParameters != null)
            {
                // Only a non-system row for this exact bank matches; there is no system fallback.
                returnValue = AllConfParameters.FirstOrDefault(s => !s.IsSystem && s.ParamKey == ConfParameterConstants.IsSettlementMode && s.BankId == bankId);
            }

            return returnValue;
        }
        public List<ConfParameter> GetSettlementModeForAllBanks()
        {
            List<ConfParameter> returnValue = null;
            List<ConfParameter> cachedConfParameters = AllConfParameters;
            if (cachedConfParameters != null)
                returnValue = cachedConfParameters.Where(p =>   p.ParamKey == ConfParameterConstants.IsSettlementMode && p.BankId != null)
                    .ToList();
            return returnValue;
        }
      
    }
}
