/*
 * Books a temporary mVisa account for a merchant or terminal. It runs the mVisaAccount operation
 * as an anonymous background task for the request's bank and user, and checks that an account came
 * out. It then stores that account with its id encrypted and IsTemp set, and returns the plain ids
 * and the new row's id.
 */
using System;
using Common.Constants;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;

namespace SOLRANEX.MerchantManagement
{
    public class MVisaBinMerchant : MVisaBinMerchant<MVisaBinMerchantReq, MVisaBinMerchantRes>
    {
    }

    /// <summary>
    /// Books a new mVisa account for a merchant (or its terminal) from the bank's mVisa BIN: the account id that the
    /// mVisaAccount job generates, kept as a temporary account until the merchant's save takes it.
    /// </summary>
    public class MVisaBinMerchant<T, R> : TransformOperationBase<T, R>
        where T : MVisaBinMerchantReq, new()
        where R : MVisaBinMerchantRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            var generated = new mVisaAccount { AllowAnonymous = true, IsBackgroundTask = true }
                .ExecuteOperation(new mVisaAccountReq { BankId = requestParameter.BankId, CurrentUserId = requestParameter.CurrentUserId });
            // A failed generation raises its errors joined by commas; a null error list gives an
            // empty message.
            if (generated.Success != SuccessEnum.Success)
                throw new SOLRANEXBusinessException(string.Join(",", generated.Errors ?? new System.Collections.Generic.List<string>()));
            // Success alone is not enough: a bank without an mVisa BIN, or a blank account id,
            // means no account could be drawn.
            if (generated.BankNotmVisaBin || string.IsNullOrWhiteSpace(generated.AccountId))
                throw new SOLRANEXBusinessException(MwServerConstants.NoAvailableMVisaDataExceedRange);

            // The response carries the account id as plain text, while the row saved below holds
            // it encrypted.
            responseParameter.NewmVisaAccountId = generated.AccountId;
            responseParameter.NewMerchantAccountId = generated.MerchantAccountId;
            responseParameter.NewId = mVisaAccountDBHelper.SavemVisaAccount(new Common.DbPropertyLayer.mVisaAccount
            {
                AccountId = RC4DataEncryption.EncryptData(generated.AccountId),
                MerchantAccountId = generated.MerchantAccountId,
                BankId = requestParameter.BankId,
                MerchantRefId = requestParameter.MerchantRefId,
                TerminalNodeId = requestParameter.TerminalNodeId,
                IsTemp = true,
                LastUpdateDateTime = DateTime.Now
            });
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
