/*
 * Runs as a pipeline operation in three steps: FillPipelineData marks it for approval and audit,
 * ValidateRequest loads the merchant and terminal into fields, and Execute uses them to post the
 * balance and save the transaction. The shadow balance is updated before the transaction is
 * stored, and a refused balance throws before anything is saved. The merchant and terminal details
 * on the stored transaction come from the loaded records, not from the request.
 */
using System;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.Framework.core;
using Common.Message.TransactionMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace SOLRANEX.TransactionManagement
{
    public class DebitCreditTransaction : DebitCreditTransaction<DebitCreditTransactionReq, DebitCreditTransactionRes>
    {
    }

    /// <summary>
    /// A debit or credit of a merchant's balance that the bank makes by hand: the amount is posted to the merchant's
    /// shadow balance (a debit may not take it below zero, a credit not past its limit) and kept as a dispute debit
    /// or credit transaction of the merchant's terminal, with the reason. Held in the approval pipeline for a checker
    /// unless its maker may approve transactions.
    /// </summary>
    public class DebitCreditTransaction<T, R> : TransformOperationBase<T, R>
        where T : DebitCreditTransactionReq, new()
        where R : DebitCreditTransactionRes, new()
    {
        /// <summary>
        /// Loaded by ValidateRequest and read by Execute, which relies on both being set.
        /// </summary>
        private Merchant merchant;
        private Terminal terminal;

        public override void FillPipelineData(T requestParameter)
        {
            IsAllowPipeline = true;
            IsAllowAudit = true;
            PipelineOperation = PipelineOperations.Transaction;
            // Approval is governed by the transaction permission, the same operation the request
            // is filed under.
            PermisionForApproved = PipelineOperations.Transaction;
            PipelineAction = PipelineActions.Create;
            // The audit entry is filed under the bank named in the request, which ValidateRequest
            // also requires of the merchant.
            BankIdForAudit = requestParameter.BankId;
        }

        protected override void ValidateRequest(T requestParameter)
        {
            // A zero or negative amount, or a missing action, is refused before any lookup.
            if (requestParameter.AmountTxn <= 0 || !requestParameter.TransactionAction.HasValue)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidRequest);

            merchant = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefId);
            if (merchant == null)
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            // The merchant must belong to the bank in the request, so a bank can only post to its
            // own merchants.
            if (merchant.BankId != requestParameter.BankId)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantBank);

            terminal = TerminalDBHelper.GetTerminal(requestParameter.TerminalNodeId);
            if (terminal == null)
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotFound);
            // Any link between the terminal and the merchant is enough here; a primary link is not
            // required.
            if (TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestParameter.TerminalNodeId, requestParameter.MerchantRefId) == null)
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            TransactionAction action = requestParameter.TransactionAction.Value;
            // CR gives a dispute credit and every other action a dispute debit, and the same
            // choice types the stored transaction below.
            UpdateShadowBalance balance = ShadowBalanceDBHelper.UpdateShadowBalance(new ShadowBalanceReq
            {
                MerchantRefId = requestParameter.MerchantRefId,
                TrxnAmount = requestParameter.AmountTxn,
                TrxnAction = (int)action,
                TransactionType = (int)(action == TransactionAction.CR ? TransactionTypeLookup.DisputeCredit : TransactionTypeLookup.DisputeDebit),
                CheckBalanceWithWithdrawal = true,
                BankId = requestParameter.BankId
            });
            // A null result or a refused status stops the call before the transaction is saved.
            // The limit status name is added to the message only when a result came back.
            if (balance == null || !balance.TrxnStatus)
                throw new SOLRANEXBusinessException(string.Format("The merchant's balance refuses the transaction: {0}.",
                    balance == null ? string.Empty : ((TransactionLimitStatus)balance.TransactionLimitStatus).ToString()));

            // The transaction is stored with response code 0 and the request's reason in
            // ExtraInformation, and its new id is returned.
            responseParameter.TransactionId = TransactionDBHelper.SaveTransaction(new Transaction
            {
                Date = DateTime.Now,
                Amount = requestParameter.AmountTxn,
                CurrencyId = requestParameter.CurrencyCode,
                MerchantRefId = merchant.MerchantRefId,
                MerchantId = merchant.MerchantId,
                MerchantName = merchant.MerchantName,
                TerminalNodeId = terminal.NodeId,
                TerminalId = terminal.TerminalId,
                TxnTypeId = (int)(action == TransactionAction.CR ? TransactionTypeLookup.DisputeCredit : TransactionTypeLookup.DisputeDebit),
                ResponseCode = 0,
                ExtraInformation = requestParameter.Reason
            });
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
