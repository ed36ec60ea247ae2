/*
 * Reports what share of a bank's terminals were active or inactive over the preference date range,
 * as two percentage values for a chart. ValidateRequest rejects a request that has no preferences.
 * Execute then fetches per-terminal activity for the range, keeps the terminals that meet the
 * threshold by count or by amount, and compares them with all of the bank's terminals. Any
 * exception yields an empty result that is still marked as a success.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.DasboardMessages;
using Common.Message.DasboardMessages.Dashboard;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DashboardModule
{
    public class FetchActiveTerminal : FetchActiveTerminal<FetchActiveTerminalsReq, FetchActiveTerminalsRes>
    {
    }

    public class FetchActiveTerminal<T, R> : TransformOperationBase<T, R>
        where T : FetchActiveTerminalsReq, new()
        where R : FetchActiveTerminalsRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.RequestPref == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                Common.DbPropertyLayer.SystemPrefrence pref = requestParameter.RequestPref;
                List<long> activeTerminals = null;
            
                {
                    var vDateTo = pref.DateTo;
                    DateTime dateTo = vDateTo.GetValueOrDefault();
                    // Adding a day and then subtracting one tick makes the bound the last instant
                    // of DateTo's day: DateTo of 10 March 00:00 gives 10 March 23:59:59.9999999. A
                    // null DateTo becomes DateTime.MinValue.
                    dateTo = dateTo.AddDays(1);
                    var dateFrom = pref.DateFrom;
                    var transactions = TransactionDBHelper.DashboardFetchActiveTerm(requestParameter.BankId, dateFrom.GetValueOrDefault(), dateTo.AddTicks(-1));
                    if (pref != null)
                    {
                        // ActivityIsCount chooses whether the threshold applies to the transaction
                        // count or to the total amount; a terminal exactly at the threshold counts
                        // as active.
                        if (pref.ActivityIsCount)
                        {
                            transactions = transactions.Where(t => t.TotalCount >= pref.ActivityTransactionThreshold).ToList();
                        }
                        else
                        {
                            transactions = transactions.Where(t => t.TotalAmount >= pref.ActivityTransactionThreshold).ToList();
                        }
                        activeTerminals = transactions.Select(t => t.TerminalNodeId).ToList();
                    }
                }

                var allTerminals = TerminalDBHelper.GetAllTerminalsByBank(requestParameter.BankId);
                // Inactive means any of the bank's terminals whose NodeId is absent from the
                // active list.
                var inactiveTerminals = allTerminals.Count(t => !activeTerminals.Contains(t.NodeId));
                List<DashBoardValues> result = new List<DashBoardValues>();
                var totalTerminals = (activeTerminals == null ? 0 : activeTerminals.Count()) + inactiveTerminals;
                // A divisor of 1 avoids division by zero when there are no terminals, giving 0 for
                // both percentages.
                if (totalTerminals == 0)
                    totalTerminals = 1;
                // Example: 3 active and 1 inactive give a total of 4, so Active(3) is 75.00 and
                // Inactive(1) is 25.00, rounded to two places with midpoints away from zero.
                result.Add(new Common.Message.DasboardMessages.Dashboard.DashBoardValues { ElementName = "Active(" + activeTerminals.Count + ")", Value = decimal.Round((decimal)activeTerminals.Count / totalTerminals * 100, 2, MidpointRounding.AwayFromZero) });
                result.Add(new Common.Message.DasboardMessages.Dashboard.DashBoardValues { ElementName = "Inactive(" + inactiveTerminals + ")", Value = decimal.Round((decimal)inactiveTerminals / totalTerminals * 100, 2, MidpointRounding.AwayFromZero) });
                responseParameter.Result = result;
                responseParameter.Success = SuccessEnum.SUCCESS;
            }
            catch (Exception)
            {
                // Any failure returns an empty chart list while still reporting success.
                responseParameter.Result = new List<DashBoardValues>();
                responseParameter.Success = SuccessEnum.SUCCESS;
            }
        }
    }
}
