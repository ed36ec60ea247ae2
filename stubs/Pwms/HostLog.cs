// Stands in for the PWMS wallet host: its communication log (every request received, with the answer sent) and its
// exception log (every request refused), kept in memory, and the searches over them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.Pwms.Messages;

namespace Stubs.Pwms
{
    public class HostLog
    {
        private readonly List<CommunicationLogRecord> communications = new List<CommunicationLogRecord>();
        private readonly List<ExceptionLogRecord> exceptions = new List<ExceptionLogRecord>();
        private readonly object logLock = new object();
        private long lastCommunicationId;
        private long lastExceptionId;

        /// <summary>A record for a request just received; it joins the log, with the answer, at <see cref="End"/>.</summary>
        public CommunicationLogRecord Begin(string action, string body, DateTime received)
        {
            var request = ParseObject(body);
            var record = new CommunicationLogRecord
            {
                InternalRequest = body,
                InsertionDate = received,
                Action = action,
                MerchantID = Text(request, "MID"),
                TerminalID = Text(request, "TID") ?? Text(request, "TerminalIDForWallet"),
                TransactionLogId = Number(request, "TxnId"),
                ClientId = Text(request, "ChannelId"),
                Scheme = Text(request, "TahweelSchemeID"),
            };
            lock (logLock)
                record.Id = ++lastCommunicationId;
            return record;
        }

        public void Refused(CommunicationLogRecord record, PwmsRefusal refusal)
        {
            lock (logLock)
            {
                exceptions.Add(new ExceptionLogRecord
                {
                    Id = ++lastExceptionId,
                    Message = refusal.Message,
                    Source = "PWMS " + record.Action,
                    Data = record.InternalRequest,
                    CommunicationLogId = record.Id,
                    DateTime = record.InsertionDate ?? DateTime.Now,
                    ExceptionType = refusal.Kind.ToString(),
                });
            }
        }

        public void End(CommunicationLogRecord record, string answer)
        {
            record.InternalResponse = answer;
            record.TahweelMID = Text(ParseObject(answer), "MerchantIdTahweel");
            record.LastUpdateDate = DateTime.Now;
            lock (logLock)
                communications.Add(record);
        }

        /// <summary>
        /// The records that match every criterion given (null, 0 or empty leaves one out): insertion date from DateFrom
        /// to DateTo (a DateTo without a time of day takes in that whole day), MerchantId, TerminalId, PWMSId (the
        /// record's Id), ClientId (the calling channel), Scheme and TahweelMID; sorted by SortCol (default Id),
        /// descending when SortDir is "desc"; from DisplayStart, DisplayLength of them (0: all).
        /// </summary>
        public List<CommunicationLogRecord> SearchCommunications(CommunicationLogSearchExtReq criteria, out int totalCount)
        {
            List<CommunicationLogRecord> found;
            lock (logLock)
            {
                found = communications.Where(r =>
                        InDates(r.InsertionDate, criteria.DateFrom, criteria.DateTo)
                        && Matches(r.MerchantID, criteria.MerchantId)
                        && Matches(r.TerminalID, criteria.TerminalId)
                        && (criteria.PWMSId.GetValueOrDefault() == 0 || r.Id == criteria.PWMSId.Value)
                        && Matches(r.ClientId, criteria.ClientId)
                        && Matches(r.Scheme, criteria.Scheme)
                        && Matches(r.TahweelMID, criteria.TahweelMID))
                    .ToList();
            }
            totalCount = found.Count;
            return Page(found, criteria.SortCol, criteria.SortDir, criteria.DisplayStart, criteria.DisplayLength);
        }

        /// <summary>
        /// The records refused from DateFrom to DateTo (a DateTo without a time of day takes in that whole day), sorted
        /// and paged as <see cref="SearchCommunications"/>; each carries the number found in TotalCount.
        /// </summary>
        public List<ExceptionLogRecord> SearchExceptions(ExceptionLogExtReq criteria, out int totalCount)
        {
            List<ExceptionLogRecord> found;
            lock (logLock)
                found = exceptions.Where(r => InDates(r.DateTime, criteria.DateFrom, criteria.DateTo)).Select(r => r.Copy()).ToList();
            totalCount = found.Count;
            foreach (var record in found)
                record.TotalCount = found.Count;
            return Page(found, criteria.SortCol, criteria.SortDir, criteria.DisplayStart, criteria.DisplayLength);
        }

        private static List<T> Page<T>(List<T> records, string sortCol, string sortDir, int displayStart, int displayLength)
        {
            var sortProperty = SortProperty(typeof(T), sortCol);
            Func<T, object> key = r => sortProperty.GetValue(r);
            var sorted = string.Equals((sortDir ?? string.Empty).Trim(), "desc", StringComparison.OrdinalIgnoreCase)
                ? records.OrderByDescending(key, Comparer<object>.Default)
                : records.OrderBy(key, Comparer<object>.Default);
            IEnumerable<T> page = sorted.Skip(Math.Max(displayStart, 0));
            if (displayLength > 0)
                page = page.Take(displayLength);
            return page.ToList();
        }

        /// <summary>The property of the answer's records that SortCol names (any case); Id when it names none.</summary>
        private static PropertyInfo SortProperty(Type type, string sortCol)
        {
            var properties = type.GetProperties().Where(p => p.GetCustomAttribute<JsonIgnoreAttribute>() == null).ToList();
            return properties.FirstOrDefault(p => string.Equals(p.Name, (sortCol ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                   ?? properties.First(p => p.Name == "Id");
        }

        private static bool InDates(DateTime? value, DateTime? dateFrom, DateTime? dateTo)
        {
            if (!value.HasValue)
                return !dateFrom.HasValue && !dateTo.HasValue;
            if (dateFrom.HasValue && value.Value < Local(dateFrom.Value))
                return false;
            if (dateTo.HasValue)
            {
                var to = Local(dateTo.Value);
                if (to.TimeOfDay == TimeSpan.Zero ? value.Value >= to.AddDays(1) : value.Value > to)
                    return false;
            }
            return true;
        }

        private static DateTime Local(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value.ToLocalTime() : value;
        }

        private static bool Matches(string value, string criterion)
        {
            return string.IsNullOrWhiteSpace(criterion)
                   || string.Equals(value, criterion.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static JObject ParseObject(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return null;
            try
            {
                return JToken.Parse(json) as JObject;
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        private static string Text(JObject message, string name)
        {
            var token = message?.GetValue(name, StringComparison.OrdinalIgnoreCase);
            if (token == null || token.Type == JTokenType.Null || token is JContainer)
                return null;
            string text;
            switch (token.Type)
            {
                case JTokenType.Integer:
                case JTokenType.Float:
                    text = token.Value<decimal>().ToString("0.############", CultureInfo.InvariantCulture);
                    break;
                case JTokenType.String:
                    text = token.Value<string>();
                    break;
                default:
                    text = token.ToString(Formatting.None).Trim('"');
                    break;
            }
            return string.IsNullOrEmpty(text) ? null : text;
        }

        private static int? Number(JObject message, string name)
        {
            var text = Text(message, name);
            return int.TryParse(text, out var number) ? number : (int?)null;
        }
    }
}
