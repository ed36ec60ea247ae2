using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Framework.Definitions;
using Framework.Definitions.Transform;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace Framework.Core
{
    /// <summary>
    /// Base of the portal operations: a call carries the session of a logged-in user (SessionId and CurrentUserId of
    /// the request) unless the operation allows anonymous calls; errors go to the response's Success and Errors.
    /// </summary>
    public abstract class TransformOperationBase<T, R> : SOLRANEXOperationBase<T, R>
        where T : TransformRequestBase, new()
        where R : TransformResponseBase, new()
    {
        /// <summary>
        /// Status values kept on the ExportedFilesDownload row. The row is saved as in progress
        /// before the file is written, then updated to completed or failed.
        /// </summary>
        private const int ExportInProgress = 1;
        private const int ExportCompleted = 2;
        private const int ExportFailed = 3;

        private SOLRANEX.EntityDBHelper.UnitOfWork currentUow;
        /// <summary>
        /// Holds the differences worked out in SubmitForApproval, and SaveAudit reads it as it
        /// stands. It stays null where SubmitForApproval returned early, but then IsAllowAudit is
        /// false and nothing reads it.
        /// </summary>
        private List<DataAudit> changesForAudit;

        /// <summary>The logged-in user of the call; null for an anonymous call.</summary>
        protected UserProfile profile;

        public long CurrCommunicationLog { get; set; }

        #region Approval pipeline and audit

        /// <summary>True where the request goes to the approval pipeline instead of running at once.</summary>
        public bool IsAllowPipeline { get; set; }
        public bool IsAllowAudit { get; set; }
        public PipelineOperations PipelineOperation { get; set; }
        public PipelineActions PipelineAction { get; set; }
        /// <summary>The kind of request that a user must be allowed to approve to run this one at once.</summary>
        public PipelineOperations PermisionForApproved { get; set; }
        /// <summary>The id of the record the request changes, kept with it in the pipeline.</summary>
        public string PipelineMagicField { get; set; }
        public long? BankIdForAudit { get; set; }
        /// <summary>The record as it is before the request changes it.</summary>
        public T CurrentDataForAudit { get; set; }

        /// <summary>Sets the pipeline members for a request; called before the request runs.</summary>
        public virtual void FillPipelineData(T requestParameter)
        {
        }

        /// <summary>Loads CurrentDataForAudit for a request.</summary>
        public virtual void FillCurrentDataForAudit(T requestParameter)
        {
        }

        /// <summary>Runs a request that the approval pipeline held, once it is approved.</summary>
        protected virtual void ExecuteForPipeline(T requestParameter, R responseParameter)
        {
            Execute(requestParameter, responseParameter);
        }

        /// <summary>
        /// A request whose operation allows the approval pipeline, made by a user who may not approve that kind of
        /// request, is held in the pipeline (status Waiting) with the fields it changes, for a checker to approve.
        /// </summary>
        protected override bool SubmitForApproval(T requestParameter, R responseParameter)
        {
            // Must run first, because the IsAllowPipeline and IsAllowAudit values read right after
            // come from this call.
            FillPipelineData(requestParameter);
            if (!IsAllowPipeline && !IsAllowAudit)
                return false;
            // CurrentDataForAudit must be loaded before the differences are taken, since they
            // compare it with the request. The differences are kept even where the request then
            // runs at once, so SaveAudit can record them.
            FillCurrentDataForAudit(requestParameter);
            changesForAudit = GetChangingForAudit(requestParameter, false, BankIdForAudit);
            // The request runs at once (false) for a background task, an anonymous call, or a user
            // whose approval modules include PermisionForApproved. So a request from someone who
            // may approve that kind is never queued.
            if (!IsAllowPipeline || IsBackgroundTask || profile == null
                || ApprovalModuleAccessDBHelper.GetApprovalModuleAccessByUserId(profile.UserId).Any(a => a.PipelineOperation == (int)PermisionForApproved))
                return false;

            // The bank is BankIdForAudit, else the user's bank, else 0.
            responseParameter.PipelineId = ApprovalPipelineDBHelper.SaveApprovalPipeline(new ApprovalPipeline
            {
                MakerId = profile.UserId,
                CreationDate = DateTime.Now,
                BankId = BankIdForAudit ?? profile.BankId ?? 0,
                Status = (int)PipelineStatus.Waiting,
                ActionType = (int)PipelineAction,
                OperationType = (int)PipelineOperation,
                SerializedRequest = JsonConvert.SerializeObject(requestParameter),
                OldDataUpdateSerialized = JsonConvert.SerializeObject(changesForAudit),
                ParentId = requestParameter.PipelineParentId,
                MagicField = PipelineMagicField
            });
            // Success here means the request was queued, not run; IsSubmittedForApproval tells the
            // two apart.
            responseParameter.IsSubmittedForApproval = true;
            responseParameter.Success = SuccessEnum.Success;
            if (IsAllowAudit)
                SaveAuditLogData(requestParameter, profile, responseParameter.PipelineId, true, PipelineMagicField, changesForAudit, BankIdForAudit);
            return true;
        }

        protected override void SaveAudit(T requestParameter, R responseParameter)
        {
            // A run that did not succeed leaves no audit entry.
            if (IsAllowAudit && responseParameter.Success == SuccessEnum.Success)
                SaveAuditLogData(requestParameter, profile, null, false, PipelineMagicField, changesForAudit, BankIdForAudit);
        }

        /// <summary>The fields that a request changes: old value from CurrentDataForAudit, new value from the request.</summary>
        public List<DataAudit> GetChangingForAudit(T requestParameter, bool notAllowLocalization = false, long? bankId = null)
        {
            var changes = new List<DataAudit>();
            // Root call, with an empty prefix at depth 0. Where CurrentDataForAudit is null, every
            // non-null simple value of the request counts as a change with a null old value.
            CompareForAudit(string.Empty, CurrentDataForAudit, requestParameter, changes, 0);
            return changes;
        }

        private static void CompareForAudit(string prefix, object oldValue, object newValue, List<DataAudit> changes, int depth)
        {
            // The type comes from whichever side is not null, so an added or removed object still
            // lists its fields. The depth check compares the root plus three nested levels and
            // also ends any cycle of references.
            Type type = (newValue ?? oldValue)?.GetType();
            if (type == null || depth > 3)
                return;
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Skips indexers, properties declared on TransformRequestBase itself, and any
                // property whose name holds "Password" in any case. Those values never reach the
                // audit log.
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.DeclaringType == typeof(TransformRequestBase)
                    || property.Name.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0)
                    continue;
                object before = oldValue == null ? null : property.GetValue(oldValue);
                object after = newValue == null ? null : property.GetValue(newValue);
                // Nullable<T> is unwrapped, so an int? property is compared as a simple value.
                Type valueType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Simple values are compared with Equals, so boxed numbers compare by value. A
                // nested field gets a dotted name: Address then City gives "Address.City".
                if (valueType.IsPrimitive || valueType.IsEnum || valueType == typeof(string) || valueType == typeof(decimal) || valueType == typeof(DateTime))
                {
                    if (!Equals(before, after))
                        changes.Add(new DataAudit { FieldName = prefix + property.Name, FieldOldValue = before?.ToString(), FieldNewValue = after?.ToString() });
                }
                else if (valueType.IsClass && !typeof(System.Collections.IEnumerable).IsAssignableFrom(valueType))
                {
                    CompareForAudit(prefix + property.Name + ".", before, after, changes, depth + 1);
                }
            }
        }

        /// <summary>Records in the audit log who did what, with the fields that changed: the audit and its action.</summary>
        protected void SaveAuditLogData(T requestParameter, UserProfile userProfile, long? pipelineId, bool isPipeline, string magicField,
            List<DataAudit> changes, long? bankId)
        {
            // An anonymous call is recorded with UserId 0 and a null UserName.
            int auditId = AuditsDBHelper.SaveAudit(new Audit
            {
                UserId = userProfile?.UserId ?? 0,
                UserName = userProfile?.UserName,
                IpAddress = requestParameter.RequestIp,
                SessionId = requestParameter.SessionId,
                Data = JsonConvert.SerializeObject(new { Operation = GetType().Name, PipelineId = pipelineId, IsPipeline = isPipeline, MagicField = magicField, BankId = bankId, Changes = changes })
            });
            // The action log is tied to the audit by the id that SaveAudit returns, so the audit
            // must be saved first.
            AuditActionLogDBHelper.SaveAuditActionLog(new AuditactionLog
            {
                AuditId = auditId,
                ActionDate = DateTime.Now,
                ActionName = GetType().Name,
                ActionValue = PipelineAction + " " + PipelineOperation,
                PipelineId = pipelineId,
                ActionType = (int)PipelineAction,
                OperationType = (int)PipelineOperation,
                OldDataUpdateSerialized = JsonConvert.SerializeObject(changes),
                Destination = magicField,
                BankId = bankId
            });
        }

        #endregion

        /// <summary>The unit of work of the entity model, for operations that save through it.</summary>
        protected SOLRANEX.EntityDBHelper.UnitOfWork CurrentUow
        {
            get { return currentUow ?? (currentUow = new SOLRANEX.EntityDBHelper.UnitOfWork()); }
        }

        protected override void Authorize(T requestParameter)
        {
            UserProfile user = null;
            // A session call keeps its user only where the stored session matches SessionId and
            // the user is online. Otherwise the user is null, and the check below rejects the call
            // unless the operation allows anonymous calls.
            if (!string.IsNullOrEmpty(requestParameter.SessionId) && requestParameter.CurrentUserId.HasValue)
            {
                user = UserProfileDBHelper.GetUserProfile(requestParameter.CurrentUserId.Value, false);
                if (user != null && (user.CurrentSessionId != requestParameter.SessionId || user.IsOnline != true))
                    user = null;
            }
            else if (IsBackgroundTask && requestParameter.CurrentUserId.HasValue)
            {
                // A background task loads the user by id alone, with no session check.
                user = UserProfileDBHelper.GetUserProfile(requestParameter.CurrentUserId.Value, false);
            }

            // A background task passes even with no user, and then profile stays null.
            if (user == null && !AllowAnonymous && !IsBackgroundTask)
                throw new SOLRANEXNotAuthorizedException(MwServerConstants.NotAuthorized);
            profile = user;
        }

        protected override long? BankIdOf(T requestParameter)
        {
            // The logged-in user's bank comes first; the request's CurrentUserBankId serves
            // anonymous calls.
            return profile?.BankId ?? requestParameter.CurrentUserBankId;
        }

        protected override bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            // Replaces the list, so any errors added earlier in the call are dropped.
            responseParameter.Errors = new List<string>();
            if (ex is SOLRANEXNotAuthorizedException)
                responseParameter.Success = SuccessEnum.NotAuthorized;
            else if (ex is SOLRANEXBusinessException)
                responseParameter.Success = SuccessEnum.BusinessError;
            else if (ex is SOLRANEXException)
                responseParameter.Success = SuccessEnum.SystemException;
            else
                responseParameter.Success = SuccessEnum.SystemError;

            // Business and authorization errors are expected outcomes: they are not logged and get
            // no ErrorTicket.
            if (!(ex is SOLRANEXBusinessException || ex is SOLRANEXNotAuthorizedException))
                responseParameter.ErrorTicket = LogManager.LogException(ex, CurrCommunicationLog, requestParameter.RequestIp).ToString();
            // Only the text of SOLRANEXException types reaches the caller. Any other exception
            // gets the general message, so its own text stays out of the response.
            responseParameter.Errors.Add(ex is SOLRANEXException ? ex.Message : GetErrorMessage(ErrorMessagesEnum.GeneralSystemError));
            return true;
        }

        /// <summary>
        /// Tells of a new message on a support ticket: an e-mail to the support address of the bank (its bank
        /// configuration) and to each user of the ticket's merchant who has an e-mail address.
        /// </summary>
        protected void SendSupportTicketNotifications(bool isHandled, string requestId, long bankId, string merchantId, string merchantName,
            string requestMessage, string requestType, string terminalId, bool isFromMerchantApp, string merchantUser, int merchantRefId,
            int terminalNodeId)
        {
            // The subject is plain text. The body is sent as HTML, so each value from the caller
            // is HTML-encoded.
            string subject = string.Format("Support ticket {0}: {1}", requestId, requestType);
            string body = string.Format(
                "Ticket: {0}<br/>Type: {1}<br/>Merchant: {2} - {3}<br/>Terminal: {4}<br/>From: {5}{6}<br/>Status: {7}<br/><br/>{8}",
                WebUtility.HtmlEncode(requestId), WebUtility.HtmlEncode(requestType), WebUtility.HtmlEncode(merchantId),
                WebUtility.HtmlEncode(merchantName), WebUtility.HtmlEncode(terminalId), WebUtility.HtmlEncode(merchantUser),
                isFromMerchantApp ? " (merchant app)" : string.Empty,
                isHandled ? "handled" : "open", WebUtility.HtmlEncode(requestMessage));

            var recipients = new List<string>();
            BankConfiguration bankConfiguration = CacheManager.Instance.GetBankConfiguration(bankId);
            if (!string.IsNullOrWhiteSpace(bankConfiguration?.SupportTicketEmail))
                recipients.Add(bankConfiguration.SupportTicketEmail);
            recipients.AddRange(UserProfileDBHelper.GetMerchantUserProfiles(merchantRefId)
                .Where(u => !u.IsDeleted && !string.IsNullOrWhiteSpace(u.Email)).Select(u => u.Email));
            // Distinct uses ordinal string comparison, so only addresses that match exactly are
            // sent once.
            foreach (string recipient in recipients.Distinct())
                SendEmail(recipient, subject, body, true, null, null, bankId);
        }

        #region Time zones and bank notifications

        /// <summary>
        /// The time (now, where none is given) in the time zone of the bank: a system time zone id in the bank's
        /// configuration parameter TimeZoneId; the local time where the bank names none.
        /// </summary>
        protected DateTime GetDateTimeZone(DateTime? dateTime, long? bankId)
        {
            // TimeZoneInfo.ConvertTime treats a value of kind Unspecified as local time.
            // FindSystemTimeZoneById throws where the configured id is unknown.
            DateTime time = dateTime ?? DateTime.Now;
            string zone = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TimeZoneId, bankId);
            return string.IsNullOrWhiteSpace(zone) ? time : TimeZoneInfo.ConvertTime(time, TimeZoneInfo.FindSystemTimeZoneById(zone));
        }

        /// <summary>
        /// Tells the merchant's bank of a transaction (the action: one of BankNotificationManagementConstants), where the
        /// bank has a notification host (a host of the bank in the format BankNotificationManagementPackagingScheme): the
        /// request of the bank notification adapter, posted as JSON to the host's address. A failure is logged only.
        /// </summary>
        protected void SendTransactionBankNotification(Merchant merchant, Terminal terminal, string amount, string receiptNo, string action)
        {
            try
            {
                // Only the first notification host of the bank is used.
                var host = MWServer.Instance.HostsFactory.HostsList.FirstOrDefault(h =>
                    h.MessageFormat == MessageFormat.BankNotificationManagementPackagingScheme && h.BankId == merchant.BankId);
                if (host == null)
                    return;
                var adapter = SOLRANEX.Adapters.MessagesAdapter.CreateAdapter(host.MessageType, host.MessageFormat);
                adapter.AdditionalData = new Common.Message.IntegrationMessages.BankNotificationManagement.SharedReq
                {
                    MerchantName = merchant.MerchantName,
                    MerchantId = merchant.MerchantId.ToString("0"),
                    TerminalId = terminal?.TerminalId.ToString("0"),
                    TransactionAmount = amount,
                    ExternalReceiptNo = receiptNo,
                    Action = action,
                    HostRefId = host.HostRefId.ToString(),
                    TransactionDateTime = DateTime.Now.ToString("yyyyMMddHHmmss")
                };
                var request = adapter.ConvertToExternalRequest(new Common.Message.CubeMessages.ExecuteTransactionReq(), host.MessageFormat);
                using (var client = new System.Net.WebClient())
                {
                    client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                    client.UploadString((host.IsSSLEnabled ? "https://" : "http://") + host.ServerIP + ":" + host.ServerPort + "/",
                        JsonConvert.SerializeObject(request));
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the transaction flow that called this goes on.
                LogManager.LogException(ex, CurrCommunicationLog);
            }
        }

        #endregion

        #region Export

        /// <summary>Name of the file that an export of this search writes; null where the search has no export.</summary>
        public virtual string ReportFileName
        {
            // Where this is null, the file name begins with the underscore.
            get { return null; }
        }

        /// <summary>True where the export carries text that needs a Unicode mark for spreadsheet programs.</summary>
        public virtual bool IsApplyUnicode
        {
            // Passed to UTF8Encoding: true writes the UTF-8 byte order mark at the start of the
            // file.
            get { return false; }
        }

        /// <summary>The content of the export: comma-separated lines.</summary>
        public virtual StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            return new StringBuilder();
        }

        /// <summary>
        /// Writes the export of a search into the export folder (appSetting ExportFilesFolder), records it in the
        /// exported files of the user, and puts its address into the response's ExportFileUrl.
        /// </summary>
        protected void CallGetAndSaveExportFile(T requestParameter, R responseParameter)
        {
            // This is outside the try, so a missing ExportFilesFolder setting throws before any
            // row is saved.
            string folder = Path.GetFullPath(ConfigurationManager.AppSettings["ExportFilesFolder"]);
            // The name is ReportFileName plus "_" and 17 digits of local time down to the
            // millisecond, so two exports in the same millisecond share a name.
            string fileName = string.Format("{0}_{1:yyyyMMddHHmmssfff}.csv", ReportFileName, DateTime.Now);
            string fullPath = Path.Combine(folder, fileName);
            var exportedFile = new ExportedFilesDownload
            {
                Status = ExportInProgress,
                CreateDate = DateTime.Now,
                UserId = profile?.UserId ?? requestParameter.CurrentUserId ?? 0,
                ExportFileName = fileName,
                ExportFileFullPath = fullPath
            };
            // Saved before writing, so an export that fails or never ends is still listed as in
            // progress.
            ExportedFilesDownloadsDBHelper.SaveExportedFilesDownload(exportedFile);
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(fullPath, GetExportFile(requestParameter, responseParameter).ToString(), new UTF8Encoding(IsApplyUnicode));
                exportedFile.Status = ExportCompleted;
                responseParameter.ExportFileUrl = new Uri(fullPath).AbsoluteUri;
            }
            catch (Exception ex)
            {
                // The failure is not reported in the response; ExportFileUrl stays unset.
                exportedFile.Status = ExportFailed;
                LogManager.LogException(ex);
            }
            // Runs after both outcomes, so the row always ends as completed or failed.
            exportedFile.UpdateDate = DateTime.Now;
            ExportedFilesDownloadsDBHelper.UpdateExportedFilesDownload(exportedFile);
        }

        #endregion
    }
}
