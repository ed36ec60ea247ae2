/*
 * Saves the valid rows of a checked bulk terminal file. ValidateRequest loads the master and all
 * its rows into fields that Execute then uses, so both must run in that order on the same
 * instance, and an instance serves one request. Execute marks the file Saving and saves each valid
 * row through SaveTerminal, keeping per-row errors inside the loop. It stores each row as it goes,
 * then sets the master and bulk-action statuses from the totals. SaveTerminal books a fresh
 * terminal id, writes the terminal and its primary merchant link, and releases the booking
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class SaveBulkTerminal : SaveBulkTerminal<SaveBulkTerminalReq, SaveBulkTerminalRes>
    {
    }

    /// <summary>
    /// Saves the valid rows of a checked bulk terminal file: each becomes an active terminal of the bank, with a new
    /// terminal id and the configuration profile of its template, assigned to the merchant of its acquiring id; each
    /// row keeps what became of it, and the file and its queued bulk action how the whole went.
    /// </summary>
    public class SaveBulkTerminal<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkTerminalReq, new()
        where R : SaveBulkTerminalRes, new()
    {
        /// <summary>
        /// Holds the start and end lines, written once at the end; being an instance field, it
        /// would keep earlier text if the instance were reused.
        /// </summary>
        private readonly StringBuilder serviceLogs = new StringBuilder();
        /// <summary>
        /// Loaded in ValidateRequest; its BankId scopes the merchant and template lookups in
        /// SaveTerminal.
        /// </summary>
        private BulkTerminalMaster master;
        /// <summary>
        /// All rows of the file, not only valid ones; the final status compares against the full
        /// count.
        /// </summary>
        private List<BulkTerminalDetails> details;

        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.BulkTerminalMasterId <= 0)
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            // A null result means no such file and stops the request before anything is written.
            master = BulkTerminalMasterDBHelper.GetBulkTerminalMaster(requestParameter.BulkTerminalMasterId);
            if (master == null)
                throw new SOLRANEXSystemException("Bulk Terminal Master File not Found");
            // Only ReadyToSave or Stopped files may be saved; a null status is reported as "not
            // validated", any other status by its enum name.
            if (master.Status != (int)BulkMerchantMasterStatus.ReadyToSave && master.Status != (int)BulkMerchantMasterStatus.Stopped)
                throw new SOLRANEXSystemException("This file is not enabled to save, Current status " +
                    (master.Status == null ? "not validated" : ((BulkMerchantMasterStatus)master.Status).ToString()));
            details = BulkTerminalDetailsDBHelper.GetBulkTerminalDetails(null, master.Id);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            serviceLogs.AppendLine($"--- Start SaveBulkTerminal BulkTerminalMasterId {master.Id} - Date {DateTime.Now}");
            // Saving is stored before any row is written, so a later request for this file fails
            // the status check above while the run goes on.
            master.Status = (int)BulkMerchantMasterStatus.Saving;
            master.UpdateDate = DateTime.Now;
            BulkTerminalMasterDBHelper.SaveBulkTerminalMaster(master);

            // Count only this run's rows; failed also feeds the final status.
            int saved = 0, failed = 0;
            // Rows already Saved or marked Error are skipped, so saving a Stopped file again does
            // not recreate their terminals.
            foreach (var detail in details.Where(d => d.RecordStatus == (int)BulkMerchantDetailsStatus.Valid))
            {
                try
                {
                    // A JSON parse failure of TerminalObj is caught below like any other error and
                    // marks only this row.
                    detail.TerminalID = SaveTerminal(JsonConvert.DeserializeObject<BulkTerminal>(detail.TerminalObj));
                    detail.RecordStatus = (int)BulkMerchantDetailsStatus.Saved;
                    detail.InsertionMessage = "Saved Successfully.";
                    saved++;
                }
                catch (Exception ex)
                {
                    // Any exception marks the row Error, and the loop goes on with the next row.
                    detail.RecordStatus = (int)BulkMerchantDetailsStatus.Error;
                    // SOLRANEXException messages are kept as they are; any other exception is
                    // logged, and the row stores the ticket id LogException returns.
                    detail.InsertionMessage = ex is SOLRANEXException ? ex.Message : "Error Ticket Id: " + LogManager.LogException(ex);
                    failed++;
                }
                detail.UpdateDate = DateTime.Now;
                // Each row is stored as soon as it is done, so rows already handled keep their
                // status if a later step fails.
                BulkTerminalDetailsDBHelper.SaveBulkTerminalDetails(detail);
            }

            // Counted over all rows, so rows saved by an earlier run count too.
            int savedTotal = details.Count(d => d.RecordStatus == (int)BulkMerchantDetailsStatus.Saved);
            // Example: 10 rows, 3 saved before and 7 saved now with none failed gives Saved; with
            // one row never Valid, 9 of 10 gives SavedWithFailures.
            master.Status = (int)(savedTotal == 0 ? BulkMerchantMasterStatus.AllRecordsFailed
                : failed == 0 && savedTotal == details.Count ? BulkMerchantMasterStatus.Saved : BulkMerchantMasterStatus.SavedWithFailures);
            master.UpdateDate = DateTime.Now;
            BulkTerminalMasterDBHelper.SaveBulkTerminalMaster(master);

            var bulkActions = BulkActionsDBHelper.GetBulkActions(null, null, master.Id, null);
            // With no bulk action for this master, only the master status is updated.
            if (bulkActions != null)
            {
                // Failed when nothing was saved, Success when the master is Saved, otherwise
                // SuccessWithRollBacks.
                bulkActions.StatusId = (int)(savedTotal == 0 ? BulkActionsStatus.Failed
                    : master.Status == (int)BulkMerchantMasterStatus.Saved ? BulkActionsStatus.Success : BulkActionsStatus.SuccessWithRollBacks);
                bulkActions.UpdatedDate = DateTime.Now;
                BulkActionsDBHelper.SaveBulkActions(bulkActions);
            }
            serviceLogs.AppendLine($"--- End SaveBulkTerminal BulkTerminalMasterId {master.Id} saved {saved} failed {failed} - Date {DateTime.Now}");
            // Reached only when no exception escaped the steps outside the row loop.
            LogManager.LogMessage(serviceLogs, "SaveBulkTerminal");
            // Success even when every row failed; the outcome is in the master and row statuses.
            responseParameter.Success = SuccessEnum.Success;
        }

        /// <summary>Saves the terminal of a row and assigns it to its merchant; returns its terminal id.</summary>
        private decimal SaveTerminal(BulkTerminal row)
        {
            var merchant = MerchantDBHelper.GetMerchantByAcquirerId(row.MerchantAcquiringID, master.BankId);
            var terminalType = TerminalTypeDBHelper.GetTerminalType(row.TerminalType, null);
            var template = TerminalTemplateDBHelper.CheckTerminalTemplateName(master.BankId, row.TemplateName);
            // Thrown before an id is booked, so a row with a missing reference books nothing.
            if (merchant == null || terminalType == null || template == null)
                throw new SOLRANEXBusinessException("The merchant, the terminal type or the template of the row no longer exists.");

            // NewTerminalId books the id one above the highest in use or already booked, so
            // concurrent saves get distinct ids.
            decimal terminalId = new NewTerminalId { IsBackgroundTask = true, AllowAnonymous = true }.ExecuteOperation(new NewTerminalIdReq()).Maxvalue;
            try
            {
                // The returned node id, not the terminal id, is what the merchant link refers to.
                int nodeId = TerminalDBHelper.SaveTerminal(new Terminal
                {
                    TerminalId = terminalId,
                    Name = row.TerminalName,
                    BankId = master.BankId,
                    TerminalTypeId = terminalType.Id,
                    ConfigurationProfile_Id = template.ConfigurationProfile_Id,
                    TerminalTemplateId = template.Id,
                    Status = (int)TerminalStatus.Active,
                    DeployDate = DateTime.Now,
                    IsCard = IsTrue(row.CardEnabled),
                    IsTahweel = IsTrue(row.MeezaDigital),
                    IsMVisa = IsTrue(row.mVisa),
                    AcquirerTerminalId = row.TerminalAcquiringID,
                    TerminalEmail = row.UserEmail,
                    WT_Domain = row.WT_Domain,
                    BulkTerminalMasterId = master.Id
                });
                // The terminal is linked to the row's merchant as its primary merchant.
                TerminalMerchantDBHelper.SaveTerminalMerchant(new TerminalMerchant
                {
                    MerchantRefId = merchant.MerchantRefId,
                    NodeId = nodeId,
                    IsPrimary = true
                });
            }
            finally
            {
                // The booking is released whether the saves succeeded or threw; once stored, the
                // id counts as the highest in use.
                CacheManager.Instance.DeleteBookedTerminalId(terminalId);
            }
            return terminalId;
        }

        private static bool IsTrue(string value)
        {
            bool flag;
            // Only text that bool.TryParse reads as true gives true; null, "yes" or "1" give
            // false.
            return bool.TryParse(value, out flag) && flag;
        }
    }
}
