/*
 * Answers the wallet host's limit check for one amount. Execute first authenticates the call and
 * resolves the merchant and its optional terminal through PWMSHostRequest. It then loads the
 * merchant's transaction limit, if it has one, and runs CheckLimit, which returns the first rule
 * that fails, in a fixed order. The status is mapped onto the response; any exception marks the
 * response failed instead. Either way the response is serialized and the communication log saved.
 * That log reads the merchant and terminal fields Execute filled, so it must be built after the
 * checks.
 */
using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.PWMSMessages;
using Framework.Core;
using Framework.Definitions;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace SOLRANEX.PWMSManagement
{
    /// <summary>
    /// Closes the generic operation over the standard request and response types.
    /// </summary>
    public class CheckMerchantLimit : CheckMerchantLimit<CheckMerchantLimitReq, CheckMerchantLimitRes>
    {
    }

    /// <summary>
    /// Before a wallet transaction, the PWMS wallet host asks whether the merchant may take its amount: the merchant's
    /// transaction limits (minimum and maximum amount, hours, transactions and amount a day, amount a month) against
    /// what the merchant has already taken today and this month. A merchant without limits may take any amount.
    /// </summary>
    public class CheckMerchantLimit<T, R> : CubeOperationBase<T, R>
        where T : CheckMerchantLimitReq, new()
        where R : CheckMerchantLimitRes, new()
    {
        /// <summary>
        /// Filled by Execute; these stay null when authentication throws first, which is why the
        /// log builder uses ?. on them.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;

        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId
            };
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Called outside the try, so it happens even when the checks below throw.
            FillInternalRequest(requestParameter);
            try
            {
                requestMerchant = PWMSHostRequest.CheckMerchant(requestParameter.MerchantId, requestParameter.DateTimeLocalTrxn,
                    requestParameter.SecureHash, CubePwmsSecretKey);
                // Null when no terminal id is given; throws when the terminal does not exist or is
                // not this merchant's.
                requestTerminal = PWMSHostRequest.CheckTerminal(requestParameter.TerminalId, requestMerchant);

                // A merchant with no limit id is Valid without loading anything.
                TransactionLimitStatus status = requestMerchant.TransactionLimitId.HasValue
                    ? CheckLimit(TransactionLimitDBHelper.GetTransactionLimit(requestMerchant.TransactionLimitId.Value), requestParameter.AmountTrxn)
                    : TransactionLimitStatus.Valid;

                responseParameter.TransactionLimitStatus = (int)status;
                responseParameter.IsValidTransactionLimit = status == TransactionLimitStatus.Valid;
                // The overall validity here is just the limit result.
                responseParameter.IsValidTransaction = responseParameter.IsValidTransactionLimit;
                responseParameter.IsSVAAcc = requestMerchant.IsSVAAccount;
                responseParameter.Success = status == TransactionLimitStatus.Valid ? SuccessEnum.Success : SuccessEnum.BusinessError;
                // The action code is the enum's byte value written in decimal digits; the message
                // is the status name, such as "ExceedsDailyLimit".
                responseParameter.MWActionCode = ((byte)(status == TransactionLimitStatus.Valid ? MWActionCodes.Success : MWActionCodes.Fail)).ToString();
                responseParameter.MWMessage = status.ToString();
            }
            catch (Exception ex)
            {
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                // CheckMerchant throws system exceptions for missing fields or a wrong hash, so
                // those report SystemError; an unknown merchant or foreign terminal reports
                // BusinessError. The limit fields keep whatever the response held before.
                responseParameter.Success = ex is SOLRANEXBusinessException ? SuccessEnum.BusinessError : SuccessEnum.SystemError;
                responseParameter.MWActionCode = ((byte)MWActionCodes.Fail).ToString();
                responseParameter.MWMessage = ex is SOLRANEXException ? ex.Message : GetErrorMessage(ErrorMessagesEnum.GeneralSysErrorMessage);
            }
            // Done after the try, so success and failure responses alike are logged.
            InternalResponse = JsonConvert.SerializeObject(responseParameter);
            long communicationLogId;
            SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out communicationLogId);
        }

        /// <summary>The first limit the amount passes (a limit of 0 is no limit), counting the merchant's approved transactions.</summary>
        private TransactionLimitStatus CheckLimit(TransactionLimit limit, decimal amount)
        {
            // A limit id that finds no record counts as no limit.
            if (limit == null)
                return TransactionLimitStatus.Valid;
            // One reading of the local clock serves the hours, day and month checks, so they agree
            // on what now is.
            DateTime now = DateTime.Now;
            // A limit of 0 switches its rule off. With a minimum of 10 and a maximum of 500, an
            // amount of 5 gives BelowMinimumAmount and 600 gives ExceedsTransactionLimit.
            if (limit.MinTxnAmount > 0 && amount < limit.MinTxnAmount)
                return TransactionLimitStatus.BelowMinimumAmount;
            if (limit.MaxTxnLimit > 0 && amount > limit.MaxTxnLimit)
                return TransactionLimitStatus.ExceedsTransactionLimit;
            // Equal from and to hours switch the hours rule off.
            if (limit.TxnOperationHourFrom != limit.TxnOperationHourTo && !InHours(now.TimeOfDay, limit.TxnOperationHourFrom, limit.TxnOperationHourTo))
                return TransactionLimitStatus.OutsideOperationHours;

            // Today is midnight up to now; the rows are summed, so any split of the dashboard adds
            // up.
            var today = TransactionDBHelper.FetchDashboardForMerchant(now.Date, now, requestMerchant.MerchantRefId, null, true);
            // The +1 counts this transaction: with a maximum of 5 and 5 already taken, 6 > 5 gives
            // ExceedsDailyCount.
            if (limit.MaxTxnCountDay > 0 && today.Sum(d => d.TotalCount) + 1 > limit.MaxTxnCountDay)
                return TransactionLimitStatus.ExceedsDailyCount;
            // With a daily limit of 1000, 900 taken and an amount of 150, 1050 > 1000 gives
            // ExceedsDailyLimit.
            if (limit.DailyLimitAmount > 0 && today.Sum(d => d.TotalAmount) + amount > limit.DailyLimitAmount)
                return TransactionLimitStatus.ExceedsDailyLimit;
            if (limit.MonthlyLimitAmount > 0)
            {
                // Queried only when a monthly limit is set; the month starts at midnight on its
                // first day.
                var month = TransactionDBHelper.FetchDashboardForMerchant(new DateTime(now.Year, now.Month, 1), now, requestMerchant.MerchantRefId, null, true);
                if (month.Sum(d => d.TotalAmount) + amount > limit.MonthlyLimitAmount)
                    return TransactionLimitStatus.ExceedsMonthlyLimit;
            }
            return TransactionLimitStatus.Valid;
        }

        /// <summary>Hours from one time to another, past midnight where the first is the later.</summary>
        private static bool InHours(TimeSpan time, TimeSpan from, TimeSpan to)
        {
            // Both ends are inclusive. With 22:00 to 06:00, from is later, so 23:30 and 05:00 pass
            // and 12:00 fails.
            return from < to ? time >= from && time <= to : time >= from || time <= to;
        }
    }
}
