using Common.DbPropertyLayer;
using Common.Message;
using Common.Message.SupportTicketMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SOLRANEX.SupportTicketManagement
{

    public class SearchSupportTicket : SearchSupportTicket<SearchSupportTicketReq, SearchSupportTicketRes>
    {
    }
    public class SearchSupportTicket<T, R> : TransformOperationBase<T, R>
        where T : SearchSupportTicketReq, new()
        where R : SearchSupportTicketRes, new()
    {
        public override string ReportFileName => "SupportTicket";
        protected override void Execute(T requestParameter, R responseParameter)
        {

            Task task = Task.Run(() =>
            {
               
                    int totalCount = 0;

                    // The database search receives the whole request, so its own filters and
                    // paging are applied there. The duration filter below works only on the rows
                    // that come back.
                    responseParameter.MerchantRequestList = MerchantRequestsDBHelper.SearchMerchantRequest(requestParameter);

                    if (responseParameter.MerchantRequestList.Count > 0)
                {
                    // An OpenDurationValue of zero or less skips the duration filter entirely.
                    if (requestParameter.OpenDurationValue > 0)
                    {
                        TimeSpan duration;
                        // The Days type gives a span of that many days, and any other type value
                        // is read as hours; for example, a value of 3 becomes 3 days or 3 hours.
                        if (requestParameter.OpenDurationType == (int)Common.Constants.ConfigurationTimeTypes.Days)
                        {
                            duration = new TimeSpan(requestParameter.OpenDurationValue, 0, 0, 0);
                        }
                        else
                        {
                            duration = new TimeSpan(requestParameter.OpenDurationValue, 0, 0);
                        }
                        // With IsAll set, each ticket is measured from request to close, and
                        // tickets with no CloseDate are dropped. Otherwise each ticket is measured
                        // from its request time to now.
                        if (requestParameter.IsAll)
                        {
                            // A value of exactly 101 keeps tickets whose measured age is at least
                            // the span; any other value keeps those at most the span.
                            if (requestParameter.OpenDurationValue == 101) 
                            {
                                responseParameter.MerchantRequestList = responseParameter.MerchantRequestList.Where(x =>
                                {
                                    if (x.CloseDate.HasValue)
                                        return ((x.CloseDate.Value - x.RequestDateTime).TotalHours >= duration.TotalHours);
                                    else return false;
                                }).ToList();
                            }
                            else
                            {
                                responseParameter.MerchantRequestList = responseParameter.MerchantRequestList.Where(x =>
                                {
                                    if (x.CloseDate.HasValue)
                                        return ((x.CloseDate.Value - x.RequestDateTime).TotalDays <= duration.TotalDays);
                                    else
                                    { return false; }
                                }).ToList();
                            }
                        }
                        else
                        {

                            // Same 101 split as above, but measured against the current local
                            // time, so a 2-day span keeps tickets requested within the last 48
                            // hours.
                            if (requestParameter.OpenDurationValue == 101) 
                            {
                                responseParameter.MerchantRequestList = responseParameter.MerchantRequestList.Where(x =>
                                    ((DateTime.Now - x.RequestDateTime).TotalHours >= duration.TotalHours)).ToList();
                            }
                            else
                            {
                                responseParameter.MerchantRequestList = responseParameter.MerchantRequestList.Where(x =>
                                    ((DateTime.Now - x.RequestDateTime).TotalDays <= duration.TotalDays)).ToList();
                            }

                        }
                    }


                    // The total is read from the first remaining row's TotalCount, so it reflects
                    // the database's count rather than the size of the filtered list.
                    totalCount = (responseParameter != null && responseParameter.MerchantRequestList != null && responseParameter.MerchantRequestList.Count > 0) ? responseParameter.MerchantRequestList.First().TotalCount : 0;
                }

                responseParameter.TotalCount = totalCount;

                    if (requestParameter.IsForExport)
                    {
                        CallGetAndSaveExportFile(requestParameter, responseParameter);
                    }
              
            });

            // For exports the task is not awaited, so Success is set and Execute returns while the
            // search and the file export may still be running.
            if (!requestParameter.IsForExport)
            {
                task.Wait();
            }
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;

        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            // The date is wrapped in quotes because its format contains a comma.
            var result = responseParameter.MerchantRequestList.Select(t =>
       new
       {
           Request_Date = !string.IsNullOrEmpty(t.RequestDateTime.ToString())
               ? "\"" + t.RequestDateTime.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\""
               : string.Empty,
           Ticket_ID =  t.Id,
           Severity = t.SeverityTypeName.UnicodeSpecialCharacters(),
           Terminal =  t.TerminalId,
           Merchant = t.MerchantName.UnicodeSpecialCharacters(),
           Request = t.RequestTypeName.UnicodeSpecialCharacters(),
           Closed = t.IsHandled,
           Close_Date = t.CloseDate,
           Creator = t.CreatorName.UnicodeSpecialCharacters()
       });

            StringBuilder sb = new StringBuilder();
            // The header order must match the nine placeholders in the row format below.
            sb.AppendLine("Request_Date,Ticket_ID,Severity,Terminal,Merchant,Request,Closed,Close_Date,Creator");
            if (result.Any() && result.ToList().Count > 0)
            {
                var i = 0;
                foreach (var p in result)
                {
                    i++;
                    // Other fields are written unquoted, after UnicodeSpecialCharacters processing
                    // where applied; a null CloseDate or IsHandled prints as an empty field.
                    sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}", p.Request_Date, p.Ticket_ID, p.Severity, p.Terminal, p.Merchant, p.Request,p.Closed, p.Close_Date,p.Creator));
                }
            }
            return sb;
        }
    };
}
