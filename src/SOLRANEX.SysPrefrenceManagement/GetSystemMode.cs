/*
 * Reports the current maintenance and settlement modes, and whether a transaction is running, by
 * one of two routes chosen by IsWindowsServices. Windows-service callers get both modes for one
 * bank through the SearchConfParam operation. Other callers get maintenance mode from
 * SysConfigurationManager, plus an optional per-bank settlement list read after a reload of all
 * parameters. Both routes end in the same parse step, where a missing or unparsable value becomes
 * false. A running-transaction check follows, scoped to the bank when BankId is given.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Exceptions;
using Common.Message.ConfParamaterMessages;
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using Framework.Definitions;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.DBHelper;
using Framework.Manager;

namespace SOLRANEX.SysPrefrenceManagement
{

    /// <summary>
    /// Closed form bound to the concrete request and response messages; the generic form below
    /// holds all of the logic.
    /// </summary>
    public class GetSystemMode : GetSystemMode<Common.Message.SysPrefrencesMessages.GetSystemModeReq, Common.Message.SysPrefrencesMessages.GetSystemModeRes>
    {

    }

    public class GetSystemMode<T, R> : TransformOperationBase<T, R>
        where T : Common.Message.SysPrefrencesMessages.GetSystemModeReq, new()
        where R : Common.Message.SysPrefrencesMessages.GetSystemModeRes, new()
    {
        protected override bool IgnoreCheckMaintenanceMode => true;

        protected override void Execute(T requestParameter, R responseParameter)
        {
            bool isMaintanceEnabled = false;
            bool isSettlementEnabled = false;
            ConfParameter maintenanceModeStatus = null;
            ConfParameter settlementMode = null;
            // Windows-service route: both parameters are read through SearchConfParam with
            // AllowAnonymous set, one search per key.
            if (requestParameter.IsWindowsServices)
            {
                var sysConfiguration = new SOLRANEX.ConfParamaterManagement.SearchConfParam
                {
                    AllowAnonymous = true
                };
                SearchConfParamReq sysConfigurationdataReq = null;
                SearchConfParamRes sysConfigurationdata = null;
                // A null BankId is searched as bank 0, and DisplayLength 1 asks for a single row;
                // only the first returned row is used either way.
                sysConfigurationdataReq = new SearchConfParamReq
                {
                    DisplayLength = 1,
                    BankId = requestParameter.BankId ?? 0,
                    ParamKey = ConfParameterConstants.IsSettlementMode
                };
                sysConfigurationdata = sysConfiguration.ExecuteOperation(sysConfigurationdataReq);

                if (sysConfigurationdata != null && sysConfigurationdata.ConfParams != null && sysConfigurationdata.ConfParams.Any())
                {
                    settlementMode = sysConfigurationdata.ConfParams.First();
                }
                // The same request object is reused, so BankId and DisplayLength carry over and
                // only the key changes; settlementMode was already taken from the first response.
                sysConfigurationdataReq.ParamKey = ConfParameterConstants.MaintenanceMode;
                var maintenanceModeResponse = sysConfiguration.ExecuteOperation(sysConfigurationdataReq);

                if (maintenanceModeResponse != null && maintenanceModeResponse.ConfParams != null && maintenanceModeResponse.ConfParams.Any())
                {
                    maintenanceModeStatus = maintenanceModeResponse.ConfParams.First();
                }
            }
            else
            {
                // Non-service route: settlementMode is never set here, so IsSettlementMode always
                // comes back false, and per-bank settlement state is returned only in
                // BanksSettlementModes when GetAllBanksSettlementMode asks for it.
                if (requestParameter.GetAllBanksSettlementMode)
                {
                    List<BankMode> bankModes = new List<BankMode>();
                    var bankMode = new BankMode();

                    //For recheck from Database (single setting for all bank)
                    SysConfigurationManager.ReloadAllConfParameters();
                    //Getting Settlement Mode from each bank.
                    var banksSettlements = SysConfigurationManager.GetSettlementModeForAllBanks();
                    if (banksSettlements != null)
                    {
                        foreach (var bank in banksSettlements)
                        {
                            bankMode.bankId = bank.BankId;
                            // Any value other than "false" in any letter case counts as on, so
                            // "False" gives false but "no" gives true; this differs from the
                            // TryParse used below for the single flags.
                            bankMode.IsSettlementMode = bank.ParamValue.ToLower() == "false" ? false : true;
                            bankMode.bankName = MWServer.Instance.BankFactory.BankList.FirstOrDefault(x => x.Id == bank.BankId).Name;
                            bankModes.Add(bankMode);
                            // A fresh instance for each pass keeps list entries separate;
                            // re-adding one shared object would make every entry show the last
                            // bank.
                            bankMode = new BankMode();
                        }
                        // Left unset when GetSettlementModeForAllBanks returns null.
                        responseParameter.BanksSettlementModes = bankModes;
                    }
                }
                //Single setting fro all bank. Single bank applicaiton.
                maintenanceModeStatus = SysConfigurationManager.GetMaintenanceMode();
            }

            // bool.TryParse accepts "true" or "false" in any case, ignoring surrounding
            // whitespace; anything else, or a missing parameter, leaves the flag false.
            if (maintenanceModeStatus != null)
            {
                bool.TryParse(maintenanceModeStatus.ParamValue, out isMaintanceEnabled);
            }
            if (settlementMode != null)
            {
                bool.TryParse(settlementMode.ParamValue, out isSettlementEnabled);
            }
            //SMT issue for transaction validation / inquiry should not be processed while External Service is running.
            responseParameter.IsRunningTransaction = requestParameter.BankId.HasValue
                ? ShadowBalanceDBHelper.CheckRunningTrxn(requestParameter.BankId.Value)
                : ShadowBalanceDBHelper.CheckRunningTrxn();

            // IsRunningTransaction, set just above, checks only the given bank when BankId has a
            // value and is unscoped otherwise.
            responseParameter.IsMaintenanceMode = isMaintanceEnabled;
            responseParameter.IsSettlementMode = isSettlementEnabled;
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
