/*
 * Creates or updates one configuration parameter, encrypting its value when flagged, and then
 * propagates the change. Validation rejects a missing parameter, and rejects the maintenance and
 * settlement keys unless anonymous calls are allowed. Execute saves to the database. AfterExecute
 * reloads the cached parameters and resets the SMS API when that key changed. For a mode key, it
 * queues a Hangfire job that sends a signed mode-change message to PWMS and logs the request and
 * response in encrypted form.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ConfParamaterMessages;
using Common.Message.IntegrationMessages.PWMS;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Hangfire;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;

namespace SOLRANEX.ConfParamaterManagement
{

    public class SaveConfParam : SaveConfParam<SaveConfParamReq, SaveConfParamRes>
    {

    }

    public class SaveConfParam<T, R> : TransformOperationBase<T, R>
        where T : SaveConfParamReq, new()
        where R : SaveConfParamRes, new()
    {
        protected override bool IgnoreCheckMaintenanceMode
        {
            // We need to able to turn off MaintenanceMode after it is turned on
            get { return true; }
        }

        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.ConfParameter == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
            CheckUpdateSystemMode(requestParameter.ConfParameter.ParamKey);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            long bankId = Convert.ToInt32(requestParameter.ConfParameter.BankId);
            ConfParameter confParamInDB = ConfParamDBHelper.GetConfParameterByParamKey(bankId, requestParameter.ConfParameter.ParamKey);
            // A plain add (Id not positive) of a key that already exists for the bank counts as a
            // duplicate. Template imports skip this check and overwrite the existing row. For
            // example, Id 0 with an existing key throws, while Id 7 updates the row that was found
            // by key.
            if (!(requestParameter.IsFromTemplate) && confParamInDB != null && requestParameter.ConfParameter.Id <= 0)
            {
                throw new SOLRANEXBusinessException("This param is already exist.");
            }
            // An update copies only the value, the encryption flag and the description onto the
            // stored row, so its key, bank and Id stay as stored.
            if (confParamInDB != null)
            {
                //Update existing param                
                confParamInDB.ParamValue = requestParameter.ConfParameter.ParamValue;
                confParamInDB.IsEncrypted = requestParameter.ConfParameter.IsEncrypted;
                confParamInDB.Description = requestParameter.ConfParameter.Description;
            }
            else
            {
                //Add new param
                confParamInDB = requestParameter.ConfParameter;
                // The Id is forced to 0 so the record reaches the save as a new record.
                confParamInDB.Id = 0;
            }

            // Encryption happens after the merge, so the incoming plain value is encrypted whether
            // the row is new or updated.
            if (confParamInDB.IsEncrypted)
                confParamInDB.ParamValue = RC5DataEncryption.EncryptData(confParamInDB.ParamValue);
            responseParameter.Id = ConfParamDBHelper.SaveConfParameter(confParamInDB);

            responseParameter.Success = SuccessEnum.Successful;

        }

        /// <summary>
        /// The cached parameters are reloaded first, so the SMS API reset and later readers see the
        /// new value.
        /// </summary>
        protected override void AfterExecute(T requestParameter, R responseParameter)
        {
            SysConfigurationManager.ReloadAllConfParameters();

			if (requestParameter.ConfParameter.ParamKey == ConfParameterConstants.ActiveSMSApi)
            {
                ResetSmsApi();
            }

            if (requestParameter.ConfParameter.ParamKey == ConfParameterConstants.MaintenanceMode || requestParameter.ConfParameter.ParamKey == ConfParameterConstants.IsSettlementMode)
            {
                // Hangfire serializes the job arguments, so the request and the credentials are
                // stored with the job, and the PWMS call runs outside this request.
                BackgroundJob.Enqueue(() => CallPWMSSettlementMode(requestParameter,CubePwmsChannelId, CubePwmsSecretKey));
            }
        }

        /// <summary>
        /// Builds the PWMS mode-change request and hashes its fields with the secret key. It then
        /// logs the encrypted request and sends it. When a response arrives, it logs the response
        /// encrypted and linked to the request log entry.
        /// </summary>
        public static void CallPWMSSettlementMode(T requestParameter,int _cubePwmsChannelId, string _CubePwmsSecretKey)
        {
            try
            {
                UpdateMaintenanceModeReq updateMaintenanceModeReq = new UpdateMaintenanceModeReq
                {
                    ChannelId = _cubePwmsChannelId,
                    DateTimeLocalRequest = DateTime.Now.ToString("yyMMddmmss"),
                    BankId = requestParameter.ConfParameter.BankId
                };

                if (requestParameter.ConfParameter.ParamKey == ConfParameterConstants.MaintenanceMode)
                {
                    bool value;
                    // TryParse leaves value false when the stored text is not a boolean, so, for
                    // example, "yes" reports the mode as off.
                    bool.TryParse(requestParameter.ConfParameter.ParamValue, out value);
                    updateMaintenanceModeReq.IsMaintenanceMode = value;
                }
                else if (requestParameter.ConfParameter.ParamKey == ConfParameterConstants.IsSettlementMode)
                {
                    bool value;
                    bool.TryParse(requestParameter.ConfParameter.ParamValue, out value);
                    updateMaintenanceModeReq.IsSettlementMode = value;
                }

                Dictionary<string, string> hashDataIntegration = new Dictionary<string, string>();
                // Both flags are always hashed, and an unset flag hashes as False, so the hash
                // covers the same four fields whichever key changed.
                hashDataIntegration.Add(SecureHashKeys.IsMaintenanceMode.ToString(), updateMaintenanceModeReq.IsMaintenanceMode.GetValueOrDefault().ToString());
                hashDataIntegration.Add(SecureHashKeys.IsSettlementMode.ToString(), updateMaintenanceModeReq.IsSettlementMode.GetValueOrDefault().ToString());
                hashDataIntegration.Add(SecureHashKeys.ChannelId.ToString(), updateMaintenanceModeReq.ChannelId.ToString());
                hashDataIntegration.Add(SecureHashKeys.DateTimeLocalRequest.ToString(), updateMaintenanceModeReq.DateTimeLocalRequest.ToString());
                string hashData = SecureHashGenerator.ComposeData(hashDataIntegration);
                updateMaintenanceModeReq.SecureHash = SecureHash.GenerateSecureHash(hashData, _CubePwmsSecretKey);

                string strPwmsRequestMessageSerialize = JsonConvert.SerializeObject(updateMaintenanceModeReq);
                long loggedHisId = LogManager.LogCommunicationMessage(null, null, RC5DataEncryption.EncryptData(strPwmsRequestMessageSerialize), null, 0, null, null, null, null, 0, null, 0);
                var pwmsResponse = PWMSCommunicator.Instance.SendRequest<UpdateMaintenanceModeRes>(updateMaintenanceModeReq, PWMSCommunicatorActions.ChangeSystemMode, CUBELang.Eng);
                if (pwmsResponse != null)
                {
                    string strPwmsResponseMessageSerialize = JsonConvert.SerializeObject(pwmsResponse);
                    string strSettlementCallback = RC5DataEncryption.EncryptData(strPwmsResponseMessageSerialize);
                    long loggedHisId2 = 0;
                    LogManager.LogCommunicationMessageAsync(null, null, null, strSettlementCallback, loggedHisId2, null, null, null, null, 0, null, loggedHisId);
                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, 0);
                // The exception is logged and then rethrown, so the background job itself ends as
                // failed.
                throw ex;
            }
        }

        /// <summary>
        /// Blocks changes to the maintenance and settlement mode keys when the operation does not
        /// allow anonymous calls. A blank key skips the check.
        /// </summary>
        private void CheckUpdateSystemMode(string paramKey)
        {
            if (!AllowAnonymous && !string.IsNullOrWhiteSpace(paramKey))
            {
                if (paramKey == ConfParameterConstants.MaintenanceMode || paramKey == ConfParameterConstants.IsSettlementMode)
                {
                    throw new SOLRANEXBusinessException(string.Format(MwServerConstants.InvalidUpdateSystemMode, paramKey));
                }
            }
        }

    }
}
