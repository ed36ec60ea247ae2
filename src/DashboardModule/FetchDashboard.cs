/*
 * Builds a bank's dashboard for the period from midnight today to now. It queries approved and
 * declined transaction aggregates, per-terminal-type counts and per-merchant counts, and turns
 * each into timeline chart series. It then adds the count of unhandled merchant requests and,
 * through an in-process FetchActiveMerchant call, the total and active merchant counts. Everything
 * runs inside one try block. Any exception discards the partly built dashboard and returns an
 * empty BankDashboard with Failure.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message;
using Common.Message.DasboardMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DashboardManagement;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DashboardModule
{
    /// <summary>
    /// The request type must supply BankId, which scopes every query. The response receives the
    /// Dashboard and the Success flag.
    /// </summary>
    public class FetchDashboard<T,
        R> : TransformOperationBase<T, R>
        where T : FetchBankDashboardReq, new()
        where R : FetchBankDashboardRes, new()
    {
        /// <summary>
        /// Work proceeds in sequence: charts are declared, data is fetched, the sorted series are
        /// filled and then bound to the charts. A failure at any step falls through to the catch.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                var dashboard = new BankDashboard();
                // The five series are later filled by position (indices 0 to 4), so the order of
                // these Add calls must match the order of the BuildChartData calls further down.
                dashboard.TransactionsAmountsPerDay = new TimelineChartModel() { ChartID = "mVolumes", yTitle = "Transactions Count", ChartTitle = "Transactions per Terminal Types", SelectedRange = 0 };

                //Create Series
                dashboard.TransactionsAmountsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "All Terminals", ChartType = "line" });
                dashboard.TransactionsAmountsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "POS", ChartType = "line" });
                dashboard.TransactionsAmountsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "MiniPOS", ChartType = "line" });
                dashboard.TransactionsAmountsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "Web Terminal", ChartType = "line" });
                dashboard.TransactionsAmountsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "Digital QR", ChartType = "line" });

                // This chart gets no fixed series here; one series per distinct merchant is
                // appended after the merchant query.
                dashboard.TerminalsTimeline = new TimelineChartModel() { ChartID = "mTerminals", yTitle = "Transactions Count", ChartTitle = "Transactions per Merchant", SelectedRange = 0 };

                // Both dashboard queries use the same window, from today's date at midnight to the
                // current time. The boolean picks approved rows here and declined rows in the
                // second call, as their use as Approved and Declined shows.
                var approvedTransactitons = TransactionDBHelper.FetchDashboard(DateTime.Now.Date, DateTime.Now, true, requestParameter.BankId);

                if (approvedTransactitons != null && approvedTransactitons.Any())
                {
                    // Totals are summed over every returned row, so they cover the whole window.
                    dashboard.TodayApprovedTransactions = approvedTransactitons.Sum(x => x.TotalCount);
                    dashboard.TodayApprovedTransactionsAmount = approvedTransactitons.Sum(x => x.TotalAmount);
                }
                else
                {
                    dashboard.TodayApprovedTransactionsAmount = 0m;
                    dashboard.TodayApprovedTransactionsAmount = 0m;
                }
                var decTransactitons = TransactionDBHelper.FetchDashboard(DateTime.Now.Date, DateTime.Now, false, requestParameter.BankId);

                // SortedList keeps points ordered by date for charting. Add throws on a duplicate
                // date key, which would end in the catch and a Failure response.
                SortedList<DateTime, long> Approved = new SortedList<DateTime, long>();
                SortedList<DateTime, long> Declined = new SortedList<DateTime, long>();

                SortedList<DateTime, long> Aprroved_Amounts = new SortedList<DateTime, long>();

                SortedList<DateTime, long> Aprroved_Amounts_AllTypes = new SortedList<DateTime, long>();
                SortedList<DateTime, long> Aprroved_Amounts_POS = new SortedList<DateTime, long>();
                SortedList<DateTime, long> Aprroved_Amounts_MiniPOS = new SortedList<DateTime, long>();
                SortedList<DateTime, long> Aprroved_Amounts_WebTerminal = new SortedList<DateTime, long>();
                SortedList<DateTime, long> Aprroved_Amounts_WebDigital = new SortedList<DateTime, long>();

                // Per-terminal-type rows for today's approved transactions feed the five lines of
                // the terminal-type chart.
                var terminalTypeDashboard = TransactionDBHelper.FetchDashboardTerm(DateTime.Now.Date, DateTime.Now, true, requestParameter.BankId);
                if (terminalTypeDashboard.Any())
                {
                    // The "All Terminals" value sums every row, including types outside the four
                    // named ones. For example, POS 10, MiniPOS 5 and an unlisted type 2 give All =
                    // 17, while the named series add up to 15.
                    var count_all = terminalTypeDashboard.Sum(x => x.TotalCount);

                    long count_POS = 0;
                    long count_MiniPOS = 0;
                    long count_WEB = 0;
                    long count_Digital = 0;


                    // A type with no row stays at 0, so every series still receives a point.
                    if (terminalTypeDashboard.Any(x => x.TerminalTypeId == (int)TerminalTypes.POS))
                    {
                        count_POS = terminalTypeDashboard.FirstOrDefault(x => x.TerminalTypeId == (int)TerminalTypes.POS).TotalCount;
                    }
                    if (terminalTypeDashboard.Any(x => x.TerminalTypeId == (int)TerminalTypes.EcommerceTerminal))
                    {
                        count_WEB = terminalTypeDashboard.FirstOrDefault(x => x.TerminalTypeId == (int)TerminalTypes.EcommerceTerminal).TotalCount;
                    }
                    if (terminalTypeDashboard.Any(x => x.TerminalTypeId == (int)TerminalTypes.MiniPOS))
                    {
                        count_MiniPOS = terminalTypeDashboard.FirstOrDefault(x => x.TerminalTypeId == (int)TerminalTypes.MiniPOS).TotalCount;
                    }
                    if (terminalTypeDashboard.Any(x => x.TerminalTypeId == (int)TerminalTypes.TerminalQR))
                    {
                        count_Digital = terminalTypeDashboard.FirstOrDefault(x => x.TerminalTypeId == (int)TerminalTypes.TerminalQR).TotalCount;
                    }
                    
                    // Each series gets a single point, keyed by the date of the first row
                    // returned.
                    Aprroved_Amounts_AllTypes.Add(terminalTypeDashboard.FirstOrDefault().Date, count_all);
                    Aprroved_Amounts_WebTerminal.Add(terminalTypeDashboard.FirstOrDefault().Date, count_WEB);
                    Aprroved_Amounts_POS.Add(terminalTypeDashboard.FirstOrDefault().Date, count_POS);
                    Aprroved_Amounts_MiniPOS.Add(terminalTypeDashboard.FirstOrDefault().Date, count_MiniPOS);
                    Aprroved_Amounts_WebDigital.Add(terminalTypeDashboard.FirstOrDefault().Date, count_Digital);
                }

                // dfv is the decimal fraction of the bank's default currency. AmountConverter uses
                // it to scale TotalAmount before Convert.ToInt64 rounds the result to a whole
                // number.
                var dfv = CurrencyManagement.GetDecimalFraction(Convert.ToInt32(SysConfigurationManager.GetDefaultCurrency(requestParameter.BankId).ParamValue));
                foreach (var item in approvedTransactitons)
                {
                    Approved.Add(item.Date, item.TotalCount);
                    Aprroved_Amounts.Add(item.Date, Convert.ToInt64(AmountConverter.ConvertFromPiaster(item.TotalAmount, dfv)));
                }
                foreach (var item in decTransactitons)
                {
                    Declined.Add(item.Date, item.TotalCount);
                }

                // IsStackedColumn stacks the declined and approved columns on top of each other.
                dashboard.TransactionsPerDay = new TimelineChartModel() { ChartID = "mTransactions", yTitle = "Transactions Count", ChartTitle = "Transaction Count", SelectedRange = 0, IsStackedColumn = true };

                // Declined is added first and Approved last, because the lines below reach them
                // through First() and Last().
                dashboard.TransactionsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "Decliend Transactions", ChartType = "column" });
                dashboard.TransactionsPerDay.ChartSeriesList.Add(new TimelineChartModel.ChartSeries() { TipTitle = "Approved Transactions", ChartType = "column" });

                dashboard.TransactionsPerDay.ChartSeriesList.Last().BuildChartData(Approved);
                dashboard.TransactionsPerDay.ChartSeriesList.First().BuildChartData(Declined);

                dashboard.TransactionsAmountsPerDay.ChartSeriesList[0].BuildChartData(Aprroved_Amounts_AllTypes);
                dashboard.TransactionsAmountsPerDay.ChartSeriesList[1].BuildChartData(Aprroved_Amounts_POS);
                dashboard.TransactionsAmountsPerDay.ChartSeriesList[2].BuildChartData(Aprroved_Amounts_MiniPOS);
                dashboard.TransactionsAmountsPerDay.ChartSeriesList[3].BuildChartData(Aprroved_Amounts_WebTerminal);
                dashboard.TransactionsAmountsPerDay.ChartSeriesList[4].BuildChartData(Aprroved_Amounts_WebDigital);

                var dashboardMerchant = TransactionDBHelper.FetchDashboardMerhcantTerm(DateTime.Now.Date, DateTime.Now, true, requestParameter.BankId);
                // Each distinct MerchantID becomes its own line, titled with the merchant id.
                var Merchants = (dashboardMerchant.Select(x => x.MerchantID).Distinct());
                foreach (var item in Merchants)
                {
                    TimelineChartModel.ChartSeries csMerchant = new TimelineChartModel.ChartSeries() { TipTitle = $"Merchant # {item.ToString()}", ChartType = "line" };
                    dashboard.TerminalsTimeline.ChartSeriesList.Add(csMerchant);

                    SortedList<DateTime, long> mTerminalsData = new SortedList<DateTime, long>();

                    foreach (var tran in dashboardMerchant.Where(x => x.MerchantID == item))
                    {
                        // Points come from that merchant's rows only; two rows with the same date
                        // for one merchant would throw on Add.
                        mTerminalsData.Add(tran.Date, tran.TotalCount);
                    }
                    csMerchant.BuildChartData(mTerminalsData);

                }

                // Pending Handling
                var pendingHandling = MerchantRequestsDBHelper.GetAllMerchantRequestsByBank(requestParameter.BankId);

                // A request whose IsHandled is null counts as unhandled, the same as an explicit
                // false.
                dashboard.UnHandledRequests = pendingHandling.Count(t => t.IsHandled == null || t.IsHandled.Value == false);

                // The active-merchant operation runs in-process with anonymous access allowed and
                // the same BankId.
                var microSvc = new FetchActiveMerchant()
                {
                    AllowAnonymous = true
                };

                var microSvcResponse = microSvc.ExecuteOperation(new FetchActiveMerchantReq
                {
                    BankId = requestParameter.BankId
                });
                // Both merchant counts are copied straight from the nested response.
                dashboard.MerchantCount = microSvcResponse.TotalMerchantsCount;
                dashboard.ActiveMerchantCount = microSvcResponse.TotalActiveMerchantsCount;

                responseParameter.Dashboard = dashboard;

                responseParameter.Success = SuccessEnum.Success;
            }
            catch (Exception)
            {
                // On failure, callers receive an empty dashboard object instead of a null one.
                responseParameter.Dashboard = new BankDashboard();
                responseParameter.Success = SuccessEnum.Failure;
            }
        }

        /// <summary>
        /// Returns true only when the id is positive and equals the enum's integer value. Zero and
        /// negative ids always give false.
        /// </summary>
        private bool CheckTerminalType(int terminalTypeId, TerminalTypes terminalType)
        {
            return terminalTypeId > 0 ? terminalTypeId == (int)terminalType : false;
        }
    }
}
