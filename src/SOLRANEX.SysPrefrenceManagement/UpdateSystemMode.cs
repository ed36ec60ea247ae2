/*
 * Changes either the global maintenance mode or one bank's settlement mode to SystemModeValue,
 * choosing which by AllowAnonymous. The plain operation edits maintenance mode, while the External
 * subclass, whose AllowAnonymous is always true, edits settlement mode. Both current flags are
 * read first, and a change is refused while the other mode is on, which keeps the two from being
 * on together through these operations. The External form must also pass an HMAC check in
 * BeforeExecute, computed from SystemModeValue and TxnDateTime with a configured secret key. The
 * write goes through the SaveConfParam operation.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ConfParamaterMessages;
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.SysPrefrenceManagement
{
    public class UpdateSystemMode : UpdateSystemMode<UpdateSystemModeReq, UpdateSystemModeRes>
    {

    }

    public class UpdateSystemMode<T, R> : TransformOperationBase<T, R>
        where T : UpdateSystemModeReq, new()
        where R : UpdateSystemModeRes, new()
    {
        protected override bool IgnoreCheckMaintenanceMode => true;
        protected override void Execute(T requestParameter, R responseParameter)
        {
            bool isMaintanceEnabled = false;
            // Maintenance mode is read as one global setting with no bank; settlement mode below
            // is per bank, with a null BankId read as bank 0.
            ConfParameter maintenanceModeStatus = SysConfigurationManager.GetMaintenanceMode();
            if (maintenanceModeStatus != null)
            {
                bool.TryParse(maintenanceModeStatus.ParamValue, out isMaintanceEnabled);
            }
            
            bool isSettlementEnabled = false;
            ConfParameter settlementMode = SysConfigurationManager.GetSettlementMode(requestParameter.BankId ?? 0);
            if (settlementMode != null)
            {
                bool.TryParse(settlementMode.ParamValue, out isSettlementEnabled);
            }

            var sysConfiguration = new ConfParamaterManagement.SaveConfParam
            {
                AllowAnonymous = true
            };

            SaveConfParamReq sysConfigurationdataReq = new SaveConfParamReq();
            
            // Non-anonymous calls edit maintenance mode; anonymous ones, which include every
            // UpdateSystemModeExternal call, edit settlement mode.
            if (!AllowAnonymous)
            {
                if (isSettlementEnabled)
                {
                    // Maintenance mode cannot be changed while this bank is in settlement mode,
                    // whatever the new value is.
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidUpdateMaintenanceMode);
                }
                else if (maintenanceModeStatus != null)
                {
                    // The fetched parameter is edited in place and sent back whole, so its key and
                    // bank fields are kept.
                    maintenanceModeStatus.ParamValue = requestParameter.SystemModeValue.ToString();
                }
                sysConfigurationdataReq.ConfParameter = maintenanceModeStatus;
            }
            else
            {
                if (isMaintanceEnabled)
                {
                    // Likewise, settlement mode cannot be changed while maintenance mode is on.
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidUpdateSettlementMode);
                }
                else if (settlementMode != null)
                {
                    settlementMode.ParamValue = requestParameter.SystemModeValue.ToString();
                }
                sysConfigurationdataReq.ConfParameter = settlementMode;
            }            

            sysConfiguration.ExecuteOperation(sysConfigurationdataReq);
            responseParameter.Success = SuccessEnum.Success;
        }
    }

    public class UpdateSystemModeExternal : UpdateSystemModeExternal<UpdateSystemModeExternalReq, UpdateSystemModeExternalRes>
    {

    }

    public class UpdateSystemModeExternal<T, R> : UpdateSystemMode<T, R> 
        where T : UpdateSystemModeExternalReq, new()
        where R : UpdateSystemModeExternalRes, new()
    {
        protected override bool IgnoreCheckMaintenanceMode => true;
        /// <summary>
        /// Always true, which sends Execute down the settlement-mode branch.
        /// </summary>
        public override bool AllowAnonymous
        {
            get
            {
                return true;
            }
        }
        protected override void ValidateRequest(T requestParameter)
        {
            base.ValidateRequest(requestParameter);
        }
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // A blank HMac is rejected before any hash is computed; otherwise the supplied value
            // must equal the recomputed one in an ordinary case-sensitive string comparison.
            if (string.IsNullOrWhiteSpace(requestParameter.HMac) || UpdateSystemModeExternalHMAC(requestParameter) != requestParameter.HMac)
            {
                throw new SOLRANEXNotAuthorizedException(MwServerConstants.NotAuthorized);
            }
        }

        /// <summary>
        /// Rebuilds the signed text from SystemModeValue and TxnDateTime through ComposeData and
        /// hashes it with the key stored under UpdateSystemModeExternalSecretKey, so a caller must
        /// sign the same two fields with the same key.
        /// </summary>
        private string UpdateSystemModeExternalHMAC(T request)
        {
            Dictionary<string, string> requestParameters = new Dictionary<string, string>();
            requestParameters.Add(MwServerConstants.SystemModeValue, request.SystemModeValue.ToString());
            requestParameters.Add(MwServerConstants.TxnDateTime, request.TxnDateTime);
            string hashData = ComposeData(requestParameters);
            string hmac = string.Empty;
            string secretKeyForProcessor = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpdateSystemModeExternalSecretKey);
            hmac = SecureHash.GenerateSecureHash(hashData, secretKeyForProcessor);
            return hmac;
        }

        /// <summary>
        /// Joins pairs as key=value separated by '&amp;' in the dictionary's enumeration order,
        /// skipping null or whitespace values: pairs (a, "1") and (b, "2") give "a=1&amp;b=2", and
        /// a blank b gives "a=1", so a blank TxnDateTime drops out of the signed text.
        /// </summary>
        private static string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;
            string data = string.Empty;
            var filtered = requestParameters.ToDictionary(pair => pair.Key, pair => pair.Value);
            foreach (var keyValuePair in filtered)
            {
                if (keyValuePair.Value != null && !string.IsNullOrWhiteSpace(keyValuePair.Value))
                {
                    data = data + string.Format("{0}={1}&", keyValuePair.Key, keyValuePair.Value);
                }
            }
            // Trim removes the '&' left after the last kept pair; with no kept pairs the result is
            // empty.
            return data.Trim('&');
        }

    }
}
