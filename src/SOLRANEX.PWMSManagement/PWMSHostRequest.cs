using System;
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;

namespace SOLRANEX.PWMSManagement
{
    /// <summary>
    /// The checks a call of the PWMS wallet host passes before its job runs: its required fields, its secure hash (the
    /// merchant id and the request time, signed with the key the host shares with us) and the merchant it names.
    /// </summary>
    public static class PWMSHostRequest
    {
        public static Merchant CheckMerchant(decimal merchantId, string dateTimeLocalTrxn, string secureHash, string secretKey)
        {
            bool isSecureHashEnabled = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled);
            string missedFields = string.Empty;
            if (merchantId <= 0)
                missedFields += "," + MwServerConstants.MerchantId;
            if (string.IsNullOrWhiteSpace(dateTimeLocalTrxn))
                missedFields += "," + MwServerConstants.DateTimeLocalTrxn;
            if (isSecureHashEnabled && string.IsNullOrWhiteSpace(secureHash))
                missedFields += "," + MwServerConstants.SecureHash;
            if (!string.IsNullOrWhiteSpace(missedFields))
                throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, missedFields.Trim(',')));

            if (isSecureHashEnabled)
            {
                var data = new Dictionary<string, string>
                {
                    { MwServerConstants.MerchantId, Convert.ToString(merchantId) },
                    { MwServerConstants.DateTimeLocalTrxn, dateTimeLocalTrxn }
                };
                if (secureHash != SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(data), secretKey))
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId);
            if (merchant == null)
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            return merchant;
        }

        /// <summary>The merchant's terminal of this terminal id, where one is given.</summary>
        public static Terminal CheckTerminal(decimal? terminalId, Merchant merchant)
        {
            if (terminalId.GetValueOrDefault() <= 0)
                return null;
            Terminal terminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId.Value);
            if (terminal == null)
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            if (TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId, merchant.MerchantRefId) == null)
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            return terminal;
        }
    }
}
