/*
 * Sends a request-to-pay for a merchant terminal. ValidateRequest loads the merchant and terminal
 * into instance fields and rejects bad input. Execute then copies the request and those records
 * into an R2PReq, runs R2PService, and maps its outcome back onto the response, so it depends on
 * ValidateRequest having filled the fields on the same instance.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.MerchantMessages;
using Framework.Core;
using SOLRANEX.DBHelper;
using System.Collections.Generic;
using System.Linq;

namespace Framework.MerchantManagement
{
    public class SendR2PService : SendR2P<SendR2PReq, SendR2PRes> { }
    public class SendR2P<T, R> : TransformOperationBase<T, R> where T : SendR2PReq, new() where R : SendR2PRes, new()
    {
        /// <summary>
        /// Filled by ValidateRequest and read by Execute; if Execute runs without that step, both
        /// stay null and building the R2PReq throws NullReferenceException.
        /// </summary>
        Merchant currentMerchant = null;
        Terminal currentTerminal = null;
        protected override void ValidateRequest(T requestParameter)
        {
            // Both lookups run before any check, so they happen even for a non-positive amount; a
            // null MerchantRefId becomes 0 through GetValueOrDefault and is looked up as 0.
            currentMerchant = MerchantDBHelper.GetMerchant((long)requestParameter.MerchantRefId.GetValueOrDefault(), false);
            currentTerminal = TerminalDBHelper.GetTerminal(requestParameter.TerminalNodeId);

            // The checks run in this order, so a request with a bad amount and an unknown terminal
            // reports only InvalidAmount.
            if (requestParameter.TxnAmount <= 0)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidAmount);

            if (currentTerminal == null)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidTerminal);

            if (string.IsNullOrWhiteSpace(requestParameter.ReceiverMobileNumber))
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MobileNumberNotAvailable);
            }
            if (currentMerchant == null)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantId);

        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The int cast drops any fractional part of TxnAmount, so 12.75 would go out as 12,
            // and ToString("0") renders the ids without decimals. IsMoMoPay is set only when the
            // merchant is flagged and also has a MomoPayAccountId.
            var request = new R2PReq
            {
                AmountTrxn = (int)requestParameter.TxnAmount,
                MobileNumber = requestParameter.ReceiverMobileNumber,
                TerminalId = currentTerminal.TerminalId.ToString("0"),
                MerchantId = currentMerchant.MerchantId.ToString("0"),
                Tip = requestParameter.TipsEnabled,
                ConvenienceFeeFixed = requestParameter.FixedConvenienceFees,
                ConvenienceFeePercentage = requestParameter.PercentageConvenienceFees,
                ConsumerMobileNumber = requestParameter.MobileNumber,
                BillNumber = requestParameter.BillNumber,
                LoyaltyNumber = requestParameter.LoyaltyNumber,
                CustomerLabel = requestParameter.CustomerLabel,
                PurposeOfTransaction = requestParameter.PurposeOfTransaction,
                TransactionReference = requestParameter.TransactionReference,
                ReceiverType = requestParameter.ReceiverType,
                PayeeNote = requestParameter.PayeeNote,
                PayerMessage = requestParameter.PayerMessage,
                IsMoMoPay = currentMerchant.IsMoMoPay && currentMerchant.MomoPayAccountId != null,
                CurrentUserBankId = currentMerchant.BankId,
                MerchantRefId = currentMerchant.MerchantRefId,
                TerminalNodeId = currentTerminal.NodeId
            };

            var result = new R2PService().ExecuteOperation(request);
            responseParameter.Success = result.Success;
            responseParameter.MoMoPayR2PRef = result.MoMoPayR2PRef;
            // A non-empty Errors list from R2PService wins; otherwise a non-blank Message becomes
            // the single error, and with neither the response keeps its own Errors.
            if (result.Errors != null && result.Errors.Any())
                responseParameter.Errors = result.Errors;
            else if (!string.IsNullOrWhiteSpace(result.Message))
                responseParameter.Errors = new List<string> { result.Message };
        }
    }
}
