/*
 * Lists the bank's terminals that were not active in a date range. Transactions are grouped per
 * terminal node and counted as active when their count, or their summed amount, exceeds a
 * threshold. Every terminal from the terminal query whose NodeId is outside that active set is
 * returned, ordered by TerminalId. ValidateRequest must reject a missing RequestPref first,
 * because Execute dereferences it.
 */
using Framework.Core;
using Common.Constants;
using Common.Exceptions;
using Common.DbPropertyLayer;
using System.Linq;
using SOLRANEX.DBHelper;
using System;
using Common.Message.DasboardMessages;

namespace DashboardModule
{
    /// <summary>
    /// Fixes the generic operation to the concrete inactive-terminal request and response types.
    /// </summary>
    public class FetchInactiveTerminal : FetchInactiveTerminal<FetchInactiveTerminalTableReq,
        FetchInactiveTerminalTableRes>
    {
    }

    public class FetchInactiveTerminal<T, R> : TransformOperationBase<T, R>
        where T : FetchInactiveTerminalTableReq, new()
        where R : FetchInactiveTerminalTableRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // Check Parameters
            if (requestParameter.RequestPref == null)
            {
                throw new SOLRANEXSystemException(Common.Constants.MwServerConstants.InvalidRequest);
            }
        }
        protected override void Execute(T requestParameter,
            R responseParameter)
        {
            var pref = requestParameter.RequestPref;

            var activeTerminals = new System.Collections.Generic.List<int>();
            var transactions = TransactionDBHelper.GetTransactionByBankId(requestParameter.BankId, pref.DateFrom, pref.DateTo, null);
            // group by terminalid
            var grouped = transactions.Where(t => t.Date >= pref.DateFrom && t.Date <= pref.DateTo).GroupBy(p => new { p.TerminalNodeId }).Select(d => new { termialNodeID = d.Key.TerminalNodeId, count = d.Count(), amountSum = d.Sum(tx => tx.Amount + tx.TipAmount.GetValueOrDefault()) });
            // filter using transaction account threshold
            if (pref.ActivityIsCount)
            {
                // The comparison is strict, so with a threshold of 5, a terminal with exactly 5
                // transactions is not active.
                grouped = grouped.Where(t => t.count > pref.ActivityTransactionThreshold);
            }
            else
            {
                grouped = grouped.Where(t => t.amountSum > pref.ActivityTransactionThreshold);
            }
            // select only terrminal Node ID
            activeTerminals = grouped.Where(s => s.termialNodeID != null).Select(t => t.termialNodeID.Value).ToList();
            // get all terminals that are not in the active list 
            var terminals = TerminalDBHelper.GetAllTerminalsWithActivities(requestParameter.BankId, pref.DateFrom, pref.DateTo);

            var inActiveTerminals = terminals.Where(t => !activeTerminals.Contains(t.NodeId));

            responseParameter.Terminals = inActiveTerminals.OrderBy(x => x.TerminalId).ToList();

            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
