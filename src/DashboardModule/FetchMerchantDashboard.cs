/*
 * Builds today's dashboard for a merchant or a branch and returns it in the response. It first
 * works out the display currency and its number of decimal places. For a merchant it then loads
 * the balance, flags and QR link. Next it turns today's approved and declined totals and the
 * per-terminal counts into date-keyed sorted series for the charts, and counts unhandled requests.
 * Each chart's series are added before BuildChartData fills them, and the finished model is set on
 * the response last, together with the success code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Core;
using Common.Message.DasboardMessages;
using SOLRANEX.Utilities;
using Common.Constants;
using SOLRANEX.SysPrefrenceManagement;
using SOLRANEX.DBHelper;
using Common.Message.TransactionMessages;
using Common.DbPropertyLayer;
using Framework.Manager;
namespace DashboardModule
{
    /// <summary>
    /// T and R must be parameterless-constructible subtypes of the dashboard request and response
    /// types; all work happens in the Execute override.
    /// </summary>
    public class FetchMerchantDashboard<T, R> : TransformOperationBase<T, R>
          where T : FetchMerchantDashboardReq, new()
          where R : FetchMerchantDashboardRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Branch wins over merchant when both ids are positive, because its assignment comes
            // second; with neither set the label stays empty, so a title like "{0} Transaction"
            // becomes " Transaction".
            string type = string.Empty;
            if (requestParameter.MerchantRefId > 0)
                type = "Merchant";
            if (requestParameter.MerchantBranchId > 0)
                type = "Branch";

            // A positive MerchantRefId uses the currency of the merchant's settlement record;
            // otherwise the bank's default is used, which requires BankId to have a value, since
            // Nullable.Value throws when it is null.
            int currency;
            if (requestParameter.MerchantRefId > 0)
            {//merchant
                var merch = MerchantDBHelper.GetMerchant(Convert.ToInt64(requestParameter.MerchantRefId), false);
                var settlement = MerchantSettlementDBHelper.GetMerchantSettlement(merch.SettlementId.Value);
                currency = Convert.ToInt32(settlement.SettCurrency);
            }
            else
            {
                currency = Convert.ToInt32(SysConfigurationManager.GetDefaultCurrency(requestParameter.BankId.Value).ParamValue);
            }
            // The decimal count drives both ConvertFromPiaster and the "N" format string below, so
            // balances and chart amounts share the same precision.
            var decimalFraction = CurrencyManagement.GetDecimalFraction(currency);
            responseParameter.DecimalFraction = decimalFraction;


            var dashboard = new MerchantDashboard();
            dashboard.MerchantRefID = requestParameter.MerchantRefId;
            dashboard.MerchantBranchId = requestParameter.MerchantBranchId;

            // This block tests for non-zero rather than positive, unlike the surrounding checks,
            // so a negative id also enters here.
            if (requestParameter.MerchantRefId != 0)
            {
                var merchant = MerchantDBHelper.GetMerchant(Convert.ToInt64(requestParameter.MerchantRefId), false);
                if (merchant != null && merchant.AggregatorAccountId.HasValue)
                {
                    dashboard.IsBraroNia = true;
                }
                // With decimalFraction 2 the pattern becomes "{0:N2}", so a converted balance of
                // 1234.5 prints as "1,234.50" under an en-US culture.
                var format = "N" + decimalFraction;
                var AMSBalance = AMSBalanceDBHelper.GetMerchantAMSBalance((long)requestParameter.MerchantRefId);
                // MerchantBalance keeps the raw stored value, while only the formatted string is
                // converted with ConvertFromPiaster.
                dashboard.MerchantBalance = (decimal)AMSBalance.Balance;
                dashboard.MerchantBalanceFormatted = string.Format("{0:" + format + "}", AmountConverter.ConvertFromPiaster((decimal)AMSBalance.Balance, decimalFraction));
                dashboard.IsSVA = merchant.IsSVAAccount;
                if (merchant.QRLink)
                {
                    var braroNiaURL = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.BraroNiaRoot);
                    // With merchant id 42 and name Shop this yields root + "/?q=42_Shop"; the name
                    // is concatenated as is.
                    var url = braroNiaURL + "/?q="
                                 + merchant.MerchantId + "_" + merchant.MerchantName;
                    responseParameter.QRLinkURL = url;
                }
            }

            dashboard.TransactionsAmountsPerDay = new TimelineChartModel()
            {
                ChartID = "mVolumes",
                yTitle = "Transactions Volume",
                ChartTitle = string.Format("{0} Transactions Volume", type),
                SelectedRange = 1 //month
            };
            // This single series is filled later from the per-day converted amounts.
            dashboard.TransactionsAmountsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries()
            {
                TipTitle = "Volume",
                ChartType = "line"
            });
            dashboard.TerminalsTimeline = new TimelineChartModel()
            {
                ChartID = "mTerminals",
                yTitle = "Transactions Count",
                ChartTitle = string.Format("Transactions per Terminal"),
                SelectedRange = 5 //live
            };

            // Only MerchantRefID and MerchantBranchId from this object reach the fetch calls
            // below; each of those calls takes its own window, from today's midnight to now.
            SearchTransactionForDashBoardReq Condition = new SearchTransactionForDashBoardReq();
            Condition.DisplayLength = Int32.MaxValue;
            Condition.DisplayStart = 0;
            Condition.startDate = DateTime.Now.Date;
            Condition.endDate = DateTime.Now;
            Condition.BankId = requestParameter.BankId;
            Condition.ResponseCode = 0;

            if (requestParameter.MerchantRefId > 0)
            {
                // int.Parse of the text form throws OverflowException when the id is outside the
                // int range.
                Condition.MerchantRefID = (int)int.Parse(requestParameter.MerchantRefId.ToString());
            }

            if (requestParameter.MerchantBranchId > 0)
            {
                Condition.MerchantBranchId = requestParameter.MerchantBranchId;
            }
            // The final true asks for approved rows; the summed amount is stored unconverted,
            // unlike the chart amounts.
            var approvedTransactions = TransactionDBHelper.FetchDashboardForMerchant(DateTime.Now.Date, DateTime.Now, Condition.MerchantRefID, Condition.MerchantBranchId, true);
            if (approvedTransactions != null)
            {
                dashboard.TodayApprovedTransactions = approvedTransactions.Sum(x => x.TotalCount);
                dashboard.TodayApprovedTransactionsAmount = approvedTransactions.Sum(x => x.TotalAmount);
            }
            var unApprovedTransactions = TransactionDBHelper.FetchDashboardForMerchant(DateTime.Now.Date, DateTime.Now, Condition.MerchantRefID, Condition.MerchantBranchId, false);
            var perDayApprovedSummaryList = new SortedList<DateTime, long>();
            var perDayUnapprovedSummaryList = new SortedList<DateTime, long>();
            var perDayAmountSummaryDic = new SortedList<DateTime, decimal>();


            // SortedList.Add throws ArgumentException on a repeated key, so each query must return
            // at most one row per Date; the sorted keys give the charts chronological order.
            foreach (var ta in approvedTransactions)
            {
                perDayApprovedSummaryList.Add(ta.Date, ta.TotalCount);
                perDayAmountSummaryDic.Add(ta.Date, AmountConverter.ConvertFromPiaster(ta.TotalAmount, decimalFraction));
            }


            // The false query supplies the declined counts for the stacked column chart.
            foreach (var ta in unApprovedTransactions)
            {
                perDayUnapprovedSummaryList.Add(ta.Date, ta.TotalCount);
            }


            dashboard.TransactionsPerDay = new TimelineChartModel()
            {
                ChartID = "mTransactions",
                yTitle = "Transactions Count",
                ChartTitle = string.Format("{0} Transaction", type),
                SelectedRange = 0,
                IsStackedColumn = true
            };
            // Series order matters: First is declined and Last is approved, and the two
            // BuildChartData calls below depend on this order.
            dashboard.TransactionsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries()
            {
                TipTitle = "Decliend Transactions",
                ChartType = "column"
            });
            dashboard.TransactionsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries()
            {
                TipTitle = "Approved Transactions",
                ChartType = "column"
            });

            dashboard.TransactionsPerDay.ChartSeriesList.Last().BuildChartData(perDayApprovedSummaryList);
            dashboard.TransactionsPerDay.ChartSeriesList.First().BuildChartData(perDayUnapprovedSummaryList);

            dashboard.TransactionsAmountsPerDay.ChartSeriesList.First().BuildChartData(perDayAmountSummaryDic);

            var perHourChannelSummary = TransactionDBHelper.FetchDashboardForMerchantTerminal(DateTime.Now.Date, DateTime.Now, Condition.MerchantRefID, Condition.MerchantBranchId);
            // Terminal ids are de-duplicated and sorted ascending, so the line series appear in
            // terminal order.
            var Terminlas = perHourChannelSummary.Select(x => x.TerminalId).Distinct().OrderBy(x => x).ToList();
            foreach (var item in Terminlas)
            {
                var chartSeries = new TimelineChartModel.ChartSeries()
                {
                    TipTitle = "Terminal # " + item.ToString(),
                    ChartType = "line"
                };
                // The series is added before it is filled; BuildChartData then fills this same
                // instance, which the timeline already holds.
                dashboard.TerminalsTimeline.ChartSeriesList.Add(chartSeries);
                var terminalSummaryList = perHourChannelSummary.Where(x => x.TerminalId == item);
                var perHourSummaryList = new SortedList<DateTime, long>();
                foreach (var terminalSummary in terminalSummaryList)
                {
                    // Each terminal's rows must have distinct Date values, or SortedList.Add
                    // throws.
                    perHourSummaryList.Add(terminalSummary.Date, terminalSummary.TotalCount);
                }
                chartSeries.BuildChartData(perHourSummaryList);
            }

            // When both ids are set, the branch count below replaces the merchant count, matching
            // the precedence used for the title label.
            if (requestParameter.MerchantRefId > 0)
            {
                dashboard.UnHandledRequests = MerchantRequestsDBHelper.GetUnhandledMerchantRequestsByMerchantRefId(requestParameter.MerchantRefId).Count();
            }

            if (requestParameter.MerchantBranchId > 0)
            {
                dashboard.UnHandledRequests = MerchantRequestsDBHelper.GetUnhandledMerchantRequestsByMerchantBranchId(requestParameter.MerchantBranchId).Count();
            }

            // This is always returned as an empty list.
            dashboard.TerminalsLastTransactions = new List<Transaction>();


            // The response gets the dashboard and the success code only when every earlier step
            // completed without throwing.
            responseParameter.Dashboard = dashboard;
            responseParameter.Success = DefinitionManager.OPERATION_SUCCESS;
        }
    }
}
