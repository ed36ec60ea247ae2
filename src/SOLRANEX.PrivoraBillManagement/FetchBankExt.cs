/*
 * Loads one bank and gathers the settings a caller needs to work with it. The bank is found by id,
 * else by code, else by name. An SMS template for the transaction type is then attached whether or
 * not a bank was found. Only when a bank with a positive id came back are its MDR flag, Tahweel
 * scheme, cached configuration, data transfer file and on-us BIN list added.
 */
using Common.Message.PrivoraBillMessages;
using Common.Constants;
using Common.Exceptions;
using Common.DbPropertyLayer;
using Framework.Core;
using Framework.Manager;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using SOLRANEX.Utilities;

namespace SOLRANEX.PrivoraBillManagement
{
    public class FetchBank : FetchBank<FetchBankReq, FetchBankRes>
    {

    }

    public class FetchBank<T, R> : PrivoraBillOperationBase<T, R>
        where T : FetchBankReq, new()
        where R : FetchBankRes, new()
    {
        #region Protected Methods

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Lookup order matters: a positive BankId wins over BankCode, and BankName is used
            // only when both are absent, so a request carrying several keys is resolved by the
            // first usable one.
            if (requestParameter.BankId > 0)
                responseParameter.Bank = BankDBHelper.GetBank(requestParameter.BankId);
            else if (!string.IsNullOrWhiteSpace(requestParameter.BankCode))
                responseParameter.Bank = BankDBHelper.GetBankByCode(requestParameter.BankCode);
            else
                responseParameter.Bank = BankDBHelper.GetBankByName(requestParameter.BankName);

            FetchBankRes fetchBankRes = (FetchBankRes)responseParameter;
            // The key is the purchase template when TransactionType maps to Purchase and the void
            // template for any other type; the lookup uses the request's BankId, not the id of the
            // bank just loaded.
            ConfParameter confParameter = ConfParamDBHelper.GetConfParameterByParamKey(requestParameter.BankId, requestParameter.TransactionType.ToEnum<TransactionTypeEnum>() == TransactionTypeEnum.Purchase ? ConfParameterConstants.TransactionSMSTemplate : ConfParameterConstants.TransactionSMSTemplateVoid);
            // With no stored row, a template is built from the configured value, always under the
            // purchase key, even for a void request.
            if (confParameter == null)
            {
                confParameter = new ConfParameter();
                confParameter.BankId = requestParameter.BankId;
                confParameter.ParamKey = ConfParameterConstants.TransactionSMSTemplate;
                confParameter.ParamValue = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TransactionSMSTemplate, requestParameter.BankId);
            }
            fetchBankRes.SMSTemplate = confParameter;

            if (responseParameter.Bank != null && responseParameter.Bank.Id > 0)
            {
                responseParameter.IsMDRExceptional = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.IsMDRExceptional, responseParameter.Bank.Id);

                TahweelScheme objBankTahweelScheme = TahweelSchemeDBHelper.GetTahweelSchemeByBankId(responseParameter.Bank.Id);
                if (objBankTahweelScheme != null && objBankTahweelScheme.Id > 0)
                    responseParameter.BankTahweelScheme = objBankTahweelScheme;

                var objBankConfiguration = CacheManager.Instance.GetBankConfiguration(responseParameter.Bank.Id);
                if (objBankConfiguration != null && objBankConfiguration.Id > 0)
                {
                    responseParameter.BankConfiguration = objBankConfiguration;
                    responseParameter.mVisaBin = objBankConfiguration.mVisaBin;
                }

                DataTransferFile dataTransferFile = DataTransferFileDbHelper.GetDataTransferFileByBankId(responseParameter.Bank.Id);
                if (dataTransferFile != null)
                {
                    // The stored SFTP password is RC4-encrypted; it is replaced with its decrypted
                    // form on the object placed in the response, and blank values are left as they
                    // are.
                    if (!string.IsNullOrWhiteSpace(dataTransferFile.SftpPassword))
                    {
                        dataTransferFile.SftpPassword = RC4DataEncryption.DecryptData(dataTransferFile.SftpPassword);
                    }
                    responseParameter.DataTransferFile = dataTransferFile;
                }
                responseParameter.BankOnusBinList = BankBinOnusDBHelper.GetBankOnusBinByBankId(responseParameter.Bank.Id);
            }
            // Success is reported even when no bank matched, so callers must check Bank for null.
            responseParameter.Success = SuccessEnum.Success;
        }

        #endregion
    }
}
