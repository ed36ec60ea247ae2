/*
 * Handles the two calls of a bulk terminal upload through shared fields. ValidateRequest fills
 * master or rows, and Execute, which relies on them, branches on IsFromPortal. On the portal path
 * each JSON object becomes a BulkTerminal by copying matching keys into its writable string
 * properties. QueueFile then stores the master, one detail per row numbered from 1, and a new bulk
 * action. On the worker path the stored rows are reloaded and each is checked by ValidateRow
 * against the whole file and the database; every verdict is saved and the master's status is set
 * once. A master whose status is already set is returned without being checked again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.TerminalMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace SOLRANEX.TerminalManagement
{
    public class ValidateBulkTerminal : ValidateBulkTerminal<ValidateBulkTerminalReq, ValidateBulkTerminalRes>
    {
    }

    /// <summary>
    /// A bulk terminal file. From the portal (IsFromPortal, its rows as JSON): the file is saved as a bulk terminal
    /// master with its rows and queued for the bulk worker. From the bulk worker (BulkTerminalMasterId): each row of a
    /// queued file is checked for what the terminal's save needs and kept with its verdict; a file with at least one
    /// valid row is ready to save (SaveBulkTerminal saves its valid rows), one with none has failed.
    /// </summary>
    public class ValidateBulkTerminal<T, R> : TransformOperationBase<T, R>
        where T : ValidateBulkTerminalReq, new()
        where R : ValidateBulkTerminalRes, new()
    {
        /// <summary>
        /// Computed once per closed generic type by reflection. Only writable string properties can
        /// be filled from the JSON, so other properties of a row stay at their defaults.
        /// </summary>
        private static readonly PropertyInfo[] RowFields = typeof(BulkTerminal).GetProperties()
            .Where(p => p.PropertyType == typeof(string) && p.CanWrite).ToArray();

        /// <summary>
        /// Collects the start and end lines of one file check, which are written to the log when
        /// the check ends.
        /// </summary>
        private readonly StringBuilder serviceLogs = new StringBuilder();
        /// <summary>
        /// Set by ValidateRequest from the JSON on the portal path and by ValidateFile from the
        /// stored details on the worker path. ValidateRow compares each row against this whole
        /// list.
        /// </summary>
        private List<BulkTerminal> rows;
        private BulkTerminalMaster master;

        protected override void ValidateRequest(T requestParameter)
        {
            // The worker path sends only the master id; a missing id and an unknown id both end
            // here with the same error.
            if (!requestParameter.IsFromPortal)
            {
                master = requestParameter.BulkTerminalMasterId.HasValue
                    ? BulkTerminalMasterDBHelper.GetBulkTerminalMaster(requestParameter.BulkTerminalMasterId.Value) : null;
                if (master == null)
                    throw new SOLRANEXSystemException("Bulk Terminal Master File not Found");
                return;
            }
            // The portal path needs a file name, the rows and a positive bank id; FilePath is not
            // checked.
            if (string.IsNullOrWhiteSpace(requestParameter.FileName) || string.IsNullOrWhiteSpace(requestParameter.Terminals)
                || requestParameter.BankId <= 0)
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            // Any failure while reading the JSON, such as malformed text or a wrong shape, becomes
            // the generic invalid-request error.
            try
            {
                var serializer = new DataContractJsonSerializer(typeof(List<Dictionary<string, object>>));
                var items = (List<Dictionary<string, object>>)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(requestParameter.Terminals)));
                rows = new List<BulkTerminal>();
                foreach (var item in items)
                {
                    var row = new BulkTerminal();
                    foreach (var field in RowFields)
                    {
                        object value;
                        // A missing key or a null value leaves the property as it was. Other
                        // values become invariant-culture text and are trimmed, so 12.5 becomes
                        // "12.5" whatever the server's culture.
                        if (item.TryGetValue(field.Name, out value) && value != null)
                            field.SetValue(row, Convert.ToString(value, CultureInfo.InvariantCulture).Trim());
                    }
                    rows.Add(row);
                }
            }
            catch (Exception)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            if (requestParameter.IsFromPortal)
                QueueFile(requestParameter, responseParameter);
            else
                ValidateFile(responseParameter);
            responseParameter.Success = SuccessEnum.Success;
        }

        /// <summary>Saves the file and its rows, not yet checked, and queues it for the bulk worker.</summary>
        private void QueueFile(T requestParameter, R responseParameter)
        {
            // TerminalCount counts every row of the file, valid or not, since nothing has been
            // checked yet.
            master = new BulkTerminalMaster
            {
                FileName = requestParameter.FileName,
                FilePath = requestParameter.FilePath,
                BankId = requestParameter.BankId,
                UserId = requestParameter.CurrentUserId.GetValueOrDefault(),
                TerminalCount = rows.Count,
                CreateDate = DateTime.Now
            };
            // The master is saved first because its id links the rows and the bulk action. A
            // non-positive id stops the call before any row is written.
            master.Id = BulkTerminalMasterDBHelper.SaveBulkTerminalMaster(master);
            if (master.Id <= 0)
                throw new SOLRANEXBusinessException("File not saved");
            // RowNum counts from 1 in the order the rows came in the JSON array.
            int rowNum = 0;
            foreach (var row in rows)
            {
                row.BulkTerminalMasterId = master.Id;
                BulkTerminalDetailsDBHelper.SaveBulkTerminalDetails(new BulkTerminalDetails
                {
                    BulkTerminalMasterId = master.Id,
                    TerminalObj = JsonConvert.SerializeObject(row),
                    RowNum = ++rowNum,
                    CreateDate = DateTime.Now
                });
            }
            // The file is queued as a New bulk action, and the master id returned as TicketId is
            // the id a later call passes as BulkTerminalMasterId.
            BulkActionsDBHelper.SaveBulkActions(new BulkActions
            {
                BulkTerminalMasterId = master.Id,
                StatusId = (int)BulkActionsStatus.New,
                CreationDate = DateTime.Now,
                OnSpot = false
            });
            responseParameter.TicketId = master.Id;
        }

        /// <summary>Checks each row of a queued file (one not yet checked) and keeps its verdict.</summary>
        private void ValidateFile(R responseParameter)
        {
            responseParameter.TicketId = master.Id;
            // A set status means the file was already checked, so the call only returns the ticket
            // and repeating it changes nothing.
            if (master.Status != null)
                return;
            serviceLogs.AppendLine($"--- Start ValidateFileContent BulkTerminalMasterId {master.Id} - Date {DateTime.Now}");
            var details = BulkTerminalDetailsDBHelper.GetBulkTerminalDetails(null, master.Id);
            // Rows are rebuilt from the stored JSON so that the in-file duplicate checks see every
            // row of the file; rows[i] is the row of details[i].
            rows = details.Select(d => JsonConvert.DeserializeObject<BulkTerminal>(d.TerminalObj)).ToList();
            int valid = 0;
            for (int i = 0; i < details.Count; i++)
            {
                var detail = details[i];
                // ValidateRow returns an empty string when nothing is wrong, which marks the row
                // valid and stores "Valid" as its message.
                detail.ValidationMessage = ValidateRow(rows[i], master.BankId);
                detail.RecordStatus = string.IsNullOrEmpty(detail.ValidationMessage) ? (int)BulkMerchantDetailsStatus.Valid : (int)BulkMerchantDetailsStatus.Invalid;
                if (detail.RecordStatus == (int)BulkMerchantDetailsStatus.Valid)
                {
                    valid++;
                    detail.ValidationMessage = "Valid";
                }
                detail.UpdateDate = DateTime.Now;
                BulkTerminalDetailsDBHelper.SaveBulkTerminalDetails(detail);
            }
            // One valid row is enough for ReadyToSave, e.g. 3 of 10 valid gives ReadyToSave and 0
            // of 10 gives Failed.
            master.Status = valid > 0 ? (int)BulkMerchantMasterStatus.ReadyToSave : (int)BulkMerchantMasterStatus.Failed;
            master.UpdateDate = DateTime.Now;
            BulkTerminalMasterDBHelper.SaveBulkTerminalMaster(master);
            // Only a file with no valid row marks its bulk action Failed. Otherwise the bulk
            // action status is left as it is, and a missing bulk action is skipped.
            if (valid == 0)
            {
                var bulkActions = BulkActionsDBHelper.GetBulkActions(null, null, master.Id, null);
                if (bulkActions != null)
                {
                    bulkActions.StatusId = (int)BulkActionsStatus.Failed;
                    bulkActions.UpdatedDate = DateTime.Now;
                    BulkActionsDBHelper.SaveBulkActions(bulkActions);
                }
            }
            serviceLogs.AppendLine($"--- End ValidateFileContent BulkTerminalMasterId {master.Id} - Date {DateTime.Now}");
            LogManager.LogMessage(serviceLogs, "ValidateBulkTerminal");
        }

        /// <summary>What is wrong with a row for the terminal's save; empty where nothing is.</summary>
        private string ValidateRow(BulkTerminal row, long bankId)
        {
            var errors = new StringBuilder();
            // Every check runs, and each failed one appends its message and a space, so a row
            // lists all its problems. For example, a blank type and a flag of "yes" give "Terminal
            // Type is not valid. Flags must be true or false."
            Action<bool, string> check = (wrong, message) => { if (wrong) errors.Append(message).Append(' '); };
            // This is only the out target of bool.TryParse; its value is not used.
            bool flag;

            // Type, template and merchant must each be given and found, and the template and
            // merchant must be within the file's bank.
            check(string.IsNullOrWhiteSpace(row.TerminalType) || TerminalTypeDBHelper.GetTerminalType(row.TerminalType, null) == null, "Terminal Type is not valid.");
            check(string.IsNullOrWhiteSpace(row.TemplateName) || TerminalTemplateDBHelper.CheckTerminalTemplateName(bankId, row.TemplateName) == null, "Template Name is not valid.");
            check(string.IsNullOrWhiteSpace(row.MerchantAcquiringID) || MerchantDBHelper.GetMerchantByAcquirerId(row.MerchantAcquiringID, bankId) == null, "Merchant Acquiring ID is not valid.");
            check(string.IsNullOrWhiteSpace(row.TerminalName), "Terminal Name is required.");
            // The count includes the row itself, so more than one means another row shares the
            // name, compared without case, and both such rows are marked. A blank name only gets
            // the required message.
            check(!string.IsNullOrWhiteSpace(row.TerminalName)
                  && (rows.Count(r => string.Equals(r.TerminalName, row.TerminalName, StringComparison.OrdinalIgnoreCase)) > 1
                      || TerminalDBHelper.IsExistTerminalByTerminalName(row.TerminalName, bankId)), "Terminal Name already exists.");
            // Unlike the name, the acquiring id may be blank, and its in-file comparison is
            // case-sensitive.
            check(!string.IsNullOrWhiteSpace(row.TerminalAcquiringID)
                  && (rows.Count(r => r.TerminalAcquiringID == row.TerminalAcquiringID) > 1
                      || TerminalDBHelper.GetTerminalByAcquirerTerminalId(row.TerminalAcquiringID, bankId) != null), "Terminal Acquiring ID already exists.");
            // Blank flags pass, and others must be accepted by bool.TryParse, e.g. "true" or
            // "False". Each bad flag adds the message, so two bad flags repeat it.
            foreach (var value in new[] { row.CardEnabled, row.MeezaDigital, row.mVisa, row.DigitalTerminalQR })
                check(!string.IsNullOrWhiteSpace(value) && !bool.TryParse(value, out flag), "Flags must be true or false.");
            // Leading plus signs are ignored and every remaining character must be a digit, so
            // "+12 34" fails on the space.
            check(!string.IsNullOrWhiteSpace(row.UserMobileNumber) && !row.UserMobileNumber.TrimStart('+').All(char.IsDigit), "User Mobile Number is not valid.");
            check(!string.IsNullOrWhiteSpace(row.UserEmail) && !new EmailAddressAttribute().IsValid(row.UserEmail), "User Email is not valid.");
            // Trim removes the last trailing space, leaving an empty string for a row with no
            // problems.
            return errors.ToString().Trim();
        }
    }
}
