/*
 * Saves an uploaded batch of merchant records in the background. ValidateRequest checks the batch
 * master record and its owner, then loads the batch's detail rows into fields that Execute reads.
 * Execute marks the master as Saving in the database and in the CacheManager list, then starts a
 * background task that queues the pending rows. Workers turn each row into a SaveMerchantReq
 * through ComposeRequest and submit it through SaveMerchant, writing the outcome back to the
 * detail row. When the queue runs dry, the master gets a final status from the counts of saved and
 * failed rows and leaves the cache. The cached master's status is checked before each row, so
 * moving it away from Saving halts the run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.BankMessages;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;

namespace SOLRANEX.MerchantManagement
{
    /// <summary>
    /// Request and response types are generic so callers can pass subclasses of SaveBulkMerchantReq
    /// and SaveBulkMerchantRes; the new() constraints let the base operation construct them.
    /// </summary>
    public class SaveBulkMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkMerchantReq, new()
        where R : SaveBulkMerchantRes, new()
    {
        /// <summary>
        /// Batch header loaded in ValidateRequest and then mutated by Execute, the worker tasks and
        /// CompleteBulkMerchantMaster. The same instance is put in the cache, so status changes
        /// made here are visible there.
        /// </summary>
        private BulkMerchantMaster BulkMerchantMaster { get; set; }
        /// <summary>
        /// Detail rows loaded in ValidateRequest. The background task filters and reverses them
        /// before queueing, so by then the list holds only the rows that will be processed.
        /// </summary>
        private List<BulkMerchantDetails> BulkMerchantDetailsList { get; set; }
        /// <summary>
        /// Static field of a generic class, so there is one mutex per closed generic type, shared
        /// by every instance of it. It guards only the dequeue step in the worker loop.
        /// </summary>
        private static Mutex mut = new Mutex();
        /// <summary>
        /// Counts rows that SaveMerchant saved successfully during this run only. Rows saved by an
        /// earlier run of the same batch are not included.
        /// </summary>
        private int CountSaved = 0;
        /// <summary>
        /// Collects start and end markers with timestamps. It is written to the log in one call at
        /// the end of the background task.
        /// </summary>
        private StringBuilder serviceLogs = new StringBuilder();
        /// <summary>
        /// Loads the master and its detail rows into the fields that Execute reads, and rejects the
        /// request with SOLRANEXSystemException on a bad id, a missing master, a different owner or
        /// a disallowed status.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            serviceLogs.AppendLine(
                $"--- Start ValidateRequest BulkMerchantMasterId:{requestParameter.BulkMerchantMasterId} - Date {DateTime.Now}");
            // Ids of zero or below are rejected before any database lookup.
            if (requestParameter.BulkMerchantMasterId <= 0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkMerchantMaster = BulkMerchantMasterDBHelper.GetBulkMerchantMaster(requestParameter.BulkMerchantMasterId);

            if (BulkMerchantMaster == null)
            {
                throw new SOLRANEXSystemException("Bulk Merchant Master File not Found");
            }

            // Only the user recorded on the master may save it. The id is compared with
            // profile.UserId, which comes from the base operation.
            if (BulkMerchantMaster != null && BulkMerchantMaster.UserId != profile.UserId)
            {
                throw new SOLRANEXSystemException("User unAuthorized to save this bulk merchant file");
            }

            // Only Stopped or ReadyToSave batches may start. A Stopped batch can therefore be
            // resumed, and only its remaining pending rows are picked up later.
            if (BulkMerchantMaster != null && (BulkMerchantMaster.Status != (int)BulkMerchantMasterStatus.Stopped &&
                BulkMerchantMaster.Status != (int)BulkMerchantMasterStatus.ReadyToSave))
            {
                // A null status is not rejected: the outer condition is true for null, but this
                // inner check skips the throw, so validation continues.
                if (BulkMerchantMaster.Status != null)
                    throw new SOLRANEXSystemException("This file is not enabled to save, Current status " +
                        ((BulkMerchantMasterStatus)BulkMerchantMaster.Status).ToString());
            }

            if (BulkMerchantMaster != null)
            {
                // Loads every detail row of the batch. The filtering to pending rows happens
                // later, inside the background task.
                BulkMerchantDetailsList =
                    BulkMerchantDetailsDBHelper.GetBulkMerchantDetails(0, BulkMerchantMaster.Id);
            }

            serviceLogs.AppendLine(
                $"--- End ValidateRequest BulkMerchantMasterId:{requestParameter.BulkMerchantMasterId} - Date {DateTime.Now}");
        }


        /// <summary>
        /// Returns Successful as soon as the master is marked Saving and the background task is
        /// started. The response does not report whether any merchant was actually saved; the
        /// outcome ends up on the detail rows and the master status.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            serviceLogs.AppendLine(
                $"--- Start Execute BulkMerchantMasterId:{requestParameter.BulkMerchantMasterId} - Date {DateTime.Now}");

            // The Saving status is persisted first, so the batch shows as in progress before any
            // row is touched. The workers later require this exact status on the cached copy.
            BulkMerchantMaster.Status = (int?)BulkMerchantMasterStatus.Saving;
            BulkMerchantMaster.UpdateDate = DateTime.Now;

            BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(BulkMerchantMaster);

            responseParameter.Success = Framework.Definitions.SuccessEnum.Successful;

            // Ensures the cache holds this exact instance, adding it if absent and replacing any
            // older object with the same Id. The workers then poll that instance for a status
            // change.
            if (!CacheManager.Instance.BulkMerchantMasterList.Any(x => x.Id == BulkMerchantMaster.Id))
            {
                CacheManager.Instance.BulkMerchantMasterList.Add(BulkMerchantMaster);
            }
            else
            {
                var item = CacheManager.Instance.BulkMerchantMasterList.FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);
                CacheManager.Instance.BulkMerchantMasterList.Remove(item);
                CacheManager.Instance.BulkMerchantMasterList.Add(BulkMerchantMaster);
            }

            // The configured value must parse as an integer or a business exception is thrown. At
            // that point the master has already been persisted as Saving and placed in the cache.
            var threadCount =
                SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ThreadCountBulkMerchantSave);

            var maxThreads = 0;
            if (!int.TryParse(threadCount, out maxThreads))
            {
                throw new SOLRANEXBusinessException("ThreadCountBulkMerchantSave configuration is not valid.");
            }

            // Fire-and-forget: Execute does not await this task, so all row processing and the
            // final status update run after the response has been returned.
            Task.Run(() =>
            {
                serviceLogs.AppendLine(
                    $"--- Start Task SaveBulkMerchant BulkMerchantMasterId:{requestParameter.BulkMerchantMasterId} - Date {DateTime.Now}");

                if (BulkMerchantDetailsList != null)
                {
                    // Keeps only rows whose RecordStatus is 2 and reverses their order. Because
                    // the queue is first-in first-out, rows are processed in the reverse of the
                    // order the database helper returned them.
                    BulkMerchantDetailsList = BulkMerchantDetailsList.Where(x => x.RecordStatus == 2).Reverse().ToList();
                }

                maxThreads = 1; //just 1  for now
                // The queue is built from the filtered list; ConcurrentQueue's constructor throws
                // if the list is null.
                ConcurrentQueue<BulkMerchantDetails> q = new ConcurrentQueue<BulkMerchantDetails>(BulkMerchantDetailsList);
                // With nothing to process, the final status is computed straight away. No worker
                // would otherwise reach the last-row branch that does this, and the loop below
                // simply starts workers that exit at once.
                if (q.IsEmpty)
                {
                    CompleteBulkMerchantMaster();
                }
                List<Task> tasks = new List<Task>();
                // Starts maxThreads workers; with the assignment above this is always one. Each
                // worker drains the same queue until it is empty or the batch stops.
                for (int i = 0; i < maxThreads; i++)
                {
                    // Staggers worker start-up by 10 ms each.
                    Thread.Sleep(10);

                    tasks.Add(Task.Run(() =>
                    {
                        // The empty check sits outside the mutex, so another worker may take the
                        // last item in between; TryDequeue then returns false and the loop
                        // re-checks the queue.
                        while (!q.IsEmpty)
                        {
                            // The mutex is held only around the dequeue and released before the
                            // row is processed, so rows are handled in parallel.
                            mut.WaitOne();
                            BulkMerchantDetails item;
                            bool succeed = q.TryDequeue(out item);
                            mut.ReleaseMutex();
                            if (succeed)
                            {
                                try
                                {
                                    // The cached master is re-read for every row. If other code
                                    // removes the entry or sets its status to anything but Saving,
                                    // the worker returns and leaves the remaining rows
                                    // unprocessed.
                                    var bulkMerchantMaster = CacheManager.Instance.BulkMerchantMasterList
                                            .FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);

                                    if (bulkMerchantMaster != null && bulkMerchantMaster.Status == (int)BulkMerchantMasterStatus.Saving)
                                    {
                                        // The row is stored as Saving before the merchant save is
                                        // attempted, so an interrupted run leaves it marked in
                                        // progress rather than pending.
                                        item.UpdateDate = DateTime.Now;
                                        item.RecordStatus = (int)BulkMerchantDetailsStatus.Saving;

                                        BulkMerchantDetailsDBHelper.SaveBulkMerchantDetails(item);

                                        // A fresh SaveMerchant operation per row, flagged as a
                                        // background task. The request reuses the session and
                                        // audit-log session ids from the bulk request.
                                        SaveMerchant saveMerchant = new SaveMerchant { IsBackgroundTask = true };

                                        SaveMerchantReq req = new SaveMerchantReq
                                        {
                                            SessionId = requestParameter.SessionId,
                                            AuditLogSessionId = requestParameter.AuditLogSessionId
                                        };

                                        // Bank settings come from the cache by the master's
                                        // BankId. ComposeRequest reads them only when a MiGS or
                                        // MPGS account must be built.
                                        var bankConfiguration =
                                            CacheManager.Instance.GetBankConfiguration(BulkMerchantMaster.BankId);

                                        try
                                        {
                                            // Any exception while building the request fails only
                                            // this row. The exception message becomes the row's
                                            // InsertionMessage and the worker moves on to the next
                                            // row.
                                            ComposeRequest(req, item, requestParameter, bankConfiguration);
                                        }
                                        catch (Exception ex)
                                        {
                                            item.UpdateDate = DateTime.Now;
                                            item.RecordStatus = (int)BulkMerchantDetailsStatus.Error;
                                            item.InsertionMessage = ex.Message;

                                            BulkMerchantDetailsDBHelper.SaveBulkMerchantDetails(item);
                                            // An empty queue means this was the last row, so the
                                            // master's final status is computed here unless the
                                            // cached master is Cancelled.
                                            if (q.Count == 0 && !(bulkMerchantMaster.Status == (int)BulkMerchantMasterStatus.Cancelled))
                                            {
                                                var bulkMerchantDetails =
                                                    BulkMerchantDetailsDBHelper.GetBulkMerchantDetails(0, BulkMerchantMaster.Id);

                                                // All rows count as failed only when the Error count
                                                // equals MerchantCount. Example: MerchantCount 10
                                                // and 10 Error rows gives AllRecordsFailed. The
                                                // Any() guard stops an empty result from matching a
                                                // MerchantCount of 0.
                                                if (bulkMerchantDetails.Any() && bulkMerchantDetails.Count(x => x.RecordStatus == (int)BulkMerchantDetailsStatus.Error) == BulkMerchantMaster.MerchantCount)
                                                {
                                                    BulkMerchantMaster.Status = (int)BulkMerchantMasterStatus.AllRecordsFailed;
                                                }
                                                else
                                                {
                                                    // Here the decision uses CountSaved from this run.
                                                    // Example: MerchantCount 10 with CountSaved 10 gives
                                                    // Saved, and 9 gives SavedWithFailures.
                                                    BulkMerchantMaster.Status = CountSaved == BulkMerchantMaster.MerchantCount
                                                        ? (int)BulkMerchantMasterStatus.Saved
                                                        : (int)BulkMerchantMasterStatus.SavedWithFailures;
                                                }

                                                BulkMerchantMaster.UpdateDate = DateTime.Now;

                                                BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(BulkMerchantMaster);

                                                // A finished batch leaves the cache.
                                                if (CacheManager.Instance.BulkMerchantMasterList.Any(x =>
                                                    x.Id == BulkMerchantMaster.Id))
                                                {
                                                    var item1 = CacheManager.Instance.BulkMerchantMasterList
                                                        .FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);
                                                    CacheManager.Instance.BulkMerchantMasterList.Remove(item1);
                                                }
                                            }

                                            // Skips SaveMerchant for this row, because no valid
                                            // request could be built.
                                            continue;
                                        }

                                        // Runs the merchant save synchronously and records the
                                        // result on the row. CountSaved is incremented on success.
                                        SaveMerchant(saveMerchant, req, item);

                                        // Same last-row check as in the failure branch, applied
                                        // after a row was actually submitted.
                                        if (q.Count == 0 && !(bulkMerchantMaster.Status == (int)BulkMerchantMasterStatus.Cancelled))
                                        {
                                            var bulkMerchantDetails =
                                                BulkMerchantDetailsDBHelper.GetBulkMerchantDetails(0, BulkMerchantMaster.Id);

                                            if (bulkMerchantDetails.Any() && bulkMerchantDetails.Count(x => x.RecordStatus == (int)BulkMerchantDetailsStatus.Error) == BulkMerchantMaster.MerchantCount)
                                            {
                                                BulkMerchantMaster.Status = (int)BulkMerchantMasterStatus.AllRecordsFailed;
                                            }
                                            else
                                            {
                                                // Here the Saved rows are counted from the database,
                                                // so rows saved by an earlier run of the same batch
                                                // are included. Example: MerchantCount 5 with 5
                                                // Saved rows gives Saved, and 4 Saved gives
                                                // SavedWithFailures.
                                                var countRecords =
                                                    bulkMerchantDetails.Count(x => x.RecordStatus == (int)BulkMerchantDetailsStatus.Saved);

                                                BulkMerchantMaster.Status = countRecords == BulkMerchantMaster.MerchantCount
                                                    ? (int)BulkMerchantMasterStatus.Saved
                                                    : (int)BulkMerchantMasterStatus.SavedWithFailures;
                                            }

                                            BulkMerchantMaster.UpdateDate = DateTime.Now;

                                            BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(BulkMerchantMaster);

                                            if (CacheManager.Instance.BulkMerchantMasterList.Any(x =>
                                                x.Id == BulkMerchantMaster.Id))
                                            {
                                                var item1 = CacheManager.Instance.BulkMerchantMasterList
                                                    .FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);
                                                CacheManager.Instance.BulkMerchantMasterList.Remove(item1);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Ends this worker as soon as the batch is no longer
                                        // Saving, or is missing from the cache.
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    BulkMerchantMaster.Status = (int?)BulkMerchantMasterStatus.Error;
                                    BulkMerchantMaster.UpdateDate = DateTime.Now;

                                    BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(BulkMerchantMaster);
                                    if (CacheManager.Instance.BulkMerchantMasterList.Any(x => x.Id == BulkMerchantMaster.Id))
                                    {
                                        var item1 = CacheManager.Instance.BulkMerchantMasterList.FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);
                                        CacheManager.Instance.BulkMerchantMasterList.Remove(item1);
                                    }

                                    var logId = LogManager.LogException(ex);
                                }
                            }
                        }
                    }));
                }

                // Blocks the background task, not the caller, until every worker has finished.
                // Only then are the collected log lines written.
                Task.WaitAll(tasks.ToArray());

                serviceLogs.AppendLine(
                    $"--- End Task SaveBulkMerchant BulkMerchantMasterId:{requestParameter.BulkMerchantMasterId} - Date {DateTime.Now}");
                serviceLogs.AppendLine(
                    $"--- End Execute BulkMerchantMasterId:{requestParameter.BulkMerchantMasterId} - Date {DateTime.Now}");
                // Writes the accumulated serviceLogs once per run under the "SaveBulkMerchant"
                // key.
                LogManager.LogMessage(serviceLogs, "SaveBulkMerchant");
            });

        }

        /// <summary>
        /// Submits one composed request and maps the outcome onto the detail row, which is always
        /// persisted. A thrown exception is turned into a generic Error message instead of
        /// propagating to the worker.
        /// </summary>
        private void SaveMerchant(SaveMerchant saveMerchant, SaveMerchantReq req, BulkMerchantDetails item)
        {
            try
            {
                // A null result is treated like a failure and gets the "Can't connect" message
                // below.
                var responsesBase = saveMerchant.ExecuteOperation(req);
                if (responsesBase != null && responsesBase.Success == Framework.Definitions.SuccessEnum.Successful)
                {
                    // A positive PipelineId means the merchant went into an approval pipeline; its
                    // id is kept on the row. A null PipelineId counts as 0 and gives the plain
                    // success message.
                    if (responsesBase.PipelineId.GetValueOrDefault() > 0)
                    {
                        item.InsertionMessage = "Approval Pipeline Id: " + responsesBase.PipelineId.ToString();
                        item.ApprovalId = responsesBase.PipelineId;
                    }
                    else
                    {
                        item.InsertionMessage = "Saved Successfully.";
                    }

                    // Records whether the response reported the wallet as registered; the text is
                    // taken from WalletRegistered.
                    item.TahweelRegisteration = responsesBase.WalletRegistered ? "Registerd Successfully" : "Not Registered";
                    item.RecordStatus = (int)BulkMerchantDetailsStatus.Saved;
                    CountSaved++;
                }
                else
                {
                    if (responsesBase != null)
                    {
                        // Joins the response's error texts with "." as separator. Example: errors
                        // "A" and "B" with ticket 7 give "Error Ticket Id: 7 Errors: A.B".
                        item.InsertionMessage = "Error Ticket Id: " + responsesBase.ErrorTicket + " Errors: " +
                                                string.Join(".", responsesBase.Errors);
                    }
                    else
                    {
                        item.InsertionMessage = "Can't connect to save merchant service.";
                    }

                    item.RecordStatus = (int)BulkMerchantDetailsStatus.Error;
                }

                item.UpdateDate = DateTime.Now;

                BulkMerchantDetailsDBHelper.SaveBulkMerchantDetails(item);
            }
            catch (Exception ex)
            {
                // UpdateDate is not refreshed in this path, so the row keeps the timestamp set
                // when it was marked Saving.
                item.InsertionMessage = "Can't connect to save merchant service.";
                item.RecordStatus = (int)BulkMerchantDetailsStatus.Error;
                BulkMerchantDetailsDBHelper.SaveBulkMerchantDetails(item);
            }



        }


        /// <summary>
        /// Turns one spreadsheet-style detail row of text fields into a full SaveMerchantReq. Any
        /// conversion or lookup failure throws, and the caller records the message on the row as an
        /// Error.
        /// </summary>
        private void ComposeRequest(SaveMerchantReq req, BulkMerchantDetails item, T requestParamter, BankConfiguration bankConfiguration)
        {

            // bool.TryParse accepts only "true" or "false", case-insensitive and trimmed. Anything
            // else, including null or "1", yields false, so an unreadable flag silently disables
            // the feature.
            bool.TryParse(item.SDKEnabled, out var sdkEnabld);
            bool.TryParse(item.MerchantAppEnabled, out var merchAppEnabled);
            bool.TryParse(item.IsTahweelSuspend, out var suspmvisa);
            bool.TryParse(item.IsTahweel, out var ismvisa);
            bool.TryParse(item.IsmVisa, out var sosthmvisa);
            bool.TryParse(item.IsNPG, out var isNpg);
            bool.TryParse(item.IsVpos, out var isVpos);
            bool.TryParse(item.IsPaylink, out var ispaylink);
            bool.TryParse(item.IsInvoiceCloud, out var isinvoicecloud);
            bool.TryParse(item.IsMeeza, out var ismeeza);
            bool.TryParse(item.IsMeezaSingleMessage, out var meezasinglemag);
            bool.TryParse(item.MiGSIsAuthCapture, out var migssaleWithAFM);
            bool.TryParse(item.MPGSIsAuthCapture, out var mpgssaleWithAFM);
            bool.TryParse(item.MPGSIsAuthCaptureSingleMessage, out var mpgssaleWithAFMOneShort);
            bool.TryParse(item.IsEnforce3DS, out var isEnforce3DS);
            // The settlement type arrives as text; "4" is the case handled as SVA in the
            // settlement block further down.
            var isSVA = item.SettlementAccType == "4";
            bool.TryParse(item.IsMiGS, out var isMigs);
            bool.TryParse(item.IsMPGS, out var isMpgs);
            bool.TryParse(item.IsmVisaSuspend, out var issuspmvisa);
            bool.TryParse(item.IsMDR, out var isMdr);
            bool.TryParse(item.IsAggregator, out var isagg);
            bool.TryParse(item.UserCanRefund, out var ucRefund);
            bool.TryParse(item.CloudNotification, out var cnotf);
            bool.TryParse(item.IsSetmVisaBin, out var setmvisaBin);
            bool.TryParse(item.IsBulkR2P, out var bulkR2P);
            bool.TryParse(item.EnableTermsAndConditions, out var termsAndCond);
            bool.TryParse(item.MerchantStatus, out var merchAppStatus);
            bool.TryParse(item.IsSettledByAggregator, out var isSetmtoAgg);

            req.CurrentUserId = BulkMerchantMaster.UserId;
            req.SessionId = requestParamter.SessionId;

            // This list is replaced again before the MDR entries are built, so anything added in
            // between would be lost.
            req.MerchantMDRListData = new List<MerchantMDR>();

            // Looks up the country's phone code in the cache. A non-numeric CountryId throws in
            // Convert.ToInt64, and an id missing from the cache throws when PhoneCode is read;
            // either way the row fails.
            var phoneCode = CacheManager.Instance.CountryList.FirstOrDefault(x => x.Id == Convert.ToInt64(item.CountryId)).PhoneCode;

            // Strips every "+" so that the prefix checks below compare digits only. Example:
            // "+218912345678" becomes "218912345678".
            item.ContactPersonMobile = item.ContactPersonMobile.Replace("+", string.Empty);

            // ContactPersonPhone is normalised from the stripped mobile. Take a phone code of 218:
            // "218912345678" becomes "+218912345678", "912345678" becomes "+218912345678",
            // "0912345678" stays as is, and "812345678" becomes "0812345678". A suspend flag
            // switches off the matching wallet flag. The auth-capture and single-message options
            // need their parent product flag. NotifyURL is kept only when cloud notification is
            // on, and the default terms text is stored encrypted only when terms are enabled.
            req.Merchant = new Common.DbPropertyLayer.Merchant
            {
                IsTerminalsActive = merchAppStatus,
                MerchantName = item.MerchantName,
                CategoryCodeId = Convert.ToInt32(item.MCC),
                CountryId = Convert.ToInt64(item.CountryId),
                StateId = Convert.ToInt64(item.CityId),
                Address1 = item.Address,
                ContactPersonPhone =
                                            item.ContactPersonMobile.StartsWith(phoneCode)
                                                ? "+" + item.ContactPersonMobile
                                                : item.ContactPersonMobile.StartsWith("9")
                                                    ? "+218" + item.ContactPersonMobile
                                                    : item.ContactPersonMobile.StartsWith("0") ?
                                                            item.ContactPersonMobile
                                                            : "0" + item.ContactPersonMobile,
                IsTahweel = suspmvisa && ismvisa ? false : (ismvisa),
                IsmVisa = issuspmvisa && sosthmvisa ? false : sosthmvisa,
                IsPayLink = ispaylink,
                IsNPG = isNpg,
                VPOSEnabled = isVpos,
                IsInvoiceCloud = isinvoicecloud,
                IsMeeza = ismeeza,
                IsSingleMessageForMeeza = ismeeza && meezasinglemag,
                IsAuthCapture = isMigs && migssaleWithAFM,
                IsAuthCaptureMPGS = isMpgs && mpgssaleWithAFM,
                IsAuthCaptureOneShotMPGS = isMpgs && mpgssaleWithAFM && mpgssaleWithAFMOneShort,
                Enforce3DSecure = isEnforce3DS,
                IsSVAAccount = isSVA,
                BankId = BulkMerchantMaster.BankId,
                CreationDate = DateTime.Now,
                NotifySecretKey = string.Empty,
                AcquirerId = item.AcquirerId,
                IsDeleted = false,
                IsAlleRioEnabled = false,
                MerchantSecureKey = string.Empty,
                IsMIGS = isMigs,
                IsMPGS = isMpgs,
                IsAggregator = isagg,
                IsSettledByAggregator = isSetmtoAgg,
                CanRefund = ucRefund,
                NotifyURL = cnotf ? item.NotificationURL : null,
                IsSetmVisaBinRange = setmvisaBin,
                IsR2PBulk = bulkR2P,
                BulkMerchantMasterId = item.BulkMerchantMasterId,
                TermsAndConditionsEnabled = termsAndCond,
                TermsAndConditions = termsAndCond ? RC5DataEncryption.EncryptData(GenericConstants.DefaultMerchantTermsAndConditions) : string.Empty,
                IsMerchantApp = merchAppEnabled,
                IsMobileSDK = sdkEnabld
            };

            req.MerchantMDRExceptional = new List<MerchantMDRExceptionalVM>();
            req.MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>();

            // An exceptional MDR template is applied only when the id parses as a positive
            // integer; blank, non-numeric or non-positive ids leave the merchant without
            // exceptional rules.
            if (!string.IsNullOrWhiteSpace(item.MDRExceptionTemplateId))
            {
                if (int.TryParse(item.MDRExceptionTemplateId, out var templID))
                {
                    if (templID > 0)
                    {
                        req.Merchant.IsMDRExp = true;
                        req.Merchant.BankMDRTemplateId = templID;
                        int templateId = 0;
                        var bankMDRTemplate = BankMDRTemplateDBHelper.GetBankMDRTemplate(templID, BulkMerchantMaster.BankId);
                        var mdrTemplates = MDRTemplateDBHelper.GetMDRTemplateSelectByBankMDRTemplateId(templID, BulkMerchantMaster.BankId);
                        var bankMDRExceptional = BankMDRExceptionalDBHelper.GetBankMDRExceptionalByBankMDRTemplateId(templID, BulkMerchantMaster.BankId);

                        // Each copied template gets an id counting down from -1: two templates get
                        // -1 and -2. Every rule built inside the inner loop points at its template
                        // through MerchantMDRExpTemplateId, which holds the current negative id,
                        // and every rule gets Id -1.
                        foreach (var mDRTemplate in mdrTemplates)
                        {
                            var template = new MerchantMDRExpTemplate
                            {
                                Id = --templateId,
                                ChanelId = mDRTemplate.ChanelId,
                                IsAmountRule = mDRTemplate.IsAmountRule,
                                IsBinRule = mDRTemplate.IsBinRule,
                                IsInstallment = mDRTemplate.IsInstallment,
                                IsMCCRule = mDRTemplate.IsMCCRule,
                                IsMIDRule = mDRTemplate.IsMIDRule,
                                IsSeasonalRule = mDRTemplate.IsSeasonalRule,
                                RuleOrder = mDRTemplate.RuleOrder,
                                TerminalTypeId = bankMDRTemplate.TerminalTypeId
                            };

                            req.MerchantMDRExpTemplate.Add(template);

                            // Only the bank's exceptional rules whose MDRTemplateId matches this
                            // template are copied. The rule flags, order, channel and terminal
                            // type come from the template rather than the rule.
                            var filetered = bankMDRExceptional.Where(s => s.MDRTemplateId == mDRTemplate.Id);
                            foreach (var exceptional in filetered)
                            {
                                var ex = new MerchantMDRExceptionalVM
                                {
                                    Id = -1,
                                    AmountFrom = exceptional.AmountFrom,
                                    AmountTo = exceptional.AmountTo,
                                    BinFrom = exceptional.BinFrom,
                                    BinTo = exceptional.BinTo,
                                    DateFrom = exceptional.DateFrom,
                                    DateTo = exceptional.DateTo,
                                    MDRFlat = exceptional.MDRFlat,
                                    MDRValue = exceptional.MDRValue,
                                    MaxMDRLimits = exceptional.MaxMDRLimits,
                                    MinMDRLimits = exceptional.MinMDRLimits,
                                    TahweelScheme = exceptional.TahweelScheme,
                                    InstallmentMonths = exceptional.InstallmentMonths,
                                    MerchantMDRExpTemplateId = templateId,
                                    ChanelId = mDRTemplate.ChanelId,
                                    IsAmountRule = mDRTemplate.IsAmountRule,
                                    IsBinRule = mDRTemplate.IsBinRule,
                                    IsInstallment = mDRTemplate.IsInstallment,
                                    IsMCCRule = mDRTemplate.IsMCCRule,
                                    IsMIDRule = mDRTemplate.IsMIDRule,
                                    IsSeasonalRule = mDRTemplate.IsSeasonalRule,
                                    RuleOrder = mDRTemplate.RuleOrder,
                                    TerminalTypeId = bankMDRTemplate.TerminalTypeId
                                };

                                req.MerchantMDRExceptional.Add(ex);
                            }
                        }
                    }
                }
            }

            // Resolves the parent by merchant id and stores its MerchantRefId. Unlike the
            // aggregator lookup below there is no null check, so an unknown parent id throws and
            // the row fails.
            if (!string.IsNullOrWhiteSpace(item.ParentMerchantId))
            {
                var parentMechant =
                    MerchantDBHelper.GetMerchantByMerchantId(Convert.ToInt64(item.ParentMerchantId), false);

                req.Merchant.MerchantParentId = Convert.ToInt32(parentMechant.MerchantRefId);
            }

            if (!string.IsNullOrWhiteSpace(item.AggMerchantId))
            {
                var AggMechant =
                          MerchantDBHelper.GetMerchantByMerchantId(Convert.ToInt64(item.AggMerchantId), false);
                // An aggregator id that matches no merchant is ignored, and AggregatorId stays
                // unset.
                if (AggMechant != null)
                {
                    req.Merchant.AggregatorId = AggMechant.MerchantRefId;
                }
            }


            // A new merchant id is requested from the bank's id service for every row during
            // composition, before the MiGS and MPGS checks further down.
            var newMerchantId = new GetNewMerchantId { AllowAnonymous = true };

            var message = new GetNewMerchantIdReq
            {
                BankId = BulkMerchantMaster.BankId
            };


            var merchantIdRes = newMerchantId.ExecuteOperation(message);
            req.Merchant.MerchantId = merchantIdRes.MerchantId;


            req.MerchantUserFullName = item.FullName;
            // When PortalLoginUsername is "1", the login name is built from the mobile like
            // ContactPersonPhone but without the leading "+". Take a phone code of 218:
            // "912345678" becomes "218912345678". Any other value makes the new merchant id the
            // login name.
            req.MerchantUserName = item.PortalLoginUsername == "1" ?
                                                    item.ContactPersonMobile.StartsWith(phoneCode)
                                                    ? item.ContactPersonMobile
                                                    : item.ContactPersonMobile.StartsWith("9")
                                                        ? "218" + item.ContactPersonMobile
                                                        : item.ContactPersonMobile.StartsWith("0")
                                                            ? item.ContactPersonMobile
                                                            : "0" + item.ContactPersonMobile
                                                : req.Merchant.MerchantId.ToString();


            req.MerchantUserEmail = item.UserEmail;

            // NotificationMethod is lower-cased and then converted to an integer, so it must hold
            // digits; a null value throws in ToLower.
            FillMerchantNotificationMethod(req, item.NotificationMethod.ToLower());


            // A balance limit is sent only for SVA merchants that are not settled by an
            // aggregator.
            if (isSVA && !isSetmtoAgg)
            {
                req.MaxBalanceLimit = Convert.ToDecimal(item.SVAMaxBalanceLimit);
            }

            req.MerchantSettlementData = new Common.DbPropertyLayer.MerchantSettlement
            {
                SettCurrency = item.SettCurrency,
                SettDuration = Convert.ToInt32(item.SettDuration)
            };

            // The settlement bank account is sent, RC4-encrypted, only when the merchant is
            // neither SVA nor settled by an aggregator.
            if (!isSVA && !isSetmtoAgg)
            {
                req.MerchantSettlementData.SettBankAccNumber = RC4DataEncryption.EncryptData(item.BankAccNumber);
            }


            // Convert.ToDecimal and Convert.ToInt32 return 0 for a null string but throw on empty
            // or non-numeric text, which fails the row.
            req.MerchantTransactionLimit = new TransactionLimit
            {
                MinTxnAmount = Convert.ToDecimal(item.MinTxnAmnt),
                MaxTxnLimit = Convert.ToDecimal(item.MaxTxnAmnt),
                MaxTxnCountDay = Convert.ToInt32(item.DailyMaxTxnCount),
                DailyLimitAmount = Convert.ToDecimal(item.DailyLimitAmnt),
                MonthlyLimitAmount = Convert.ToDecimal(item.MonthlyLimitAmnt)
            };

            // The wallet account is built only when the wallet flag parsed as true, before any
            // suspension is applied; the merchant itself may still have IsTahweel false.
            if (ismvisa)
            {
                req.MerchantWalletAccount = new WalletAccount();
                if (!string.IsNullOrWhiteSpace(item.TahweelMobile))
                {
                    // Normalises the wallet mobile to a leading "0": "+201001234567" becomes
                    // "01001234567", "00201001234567" loses "002" and becomes "01001234567", and
                    // "1001234567" becomes "01001234567". A result shorter than three characters
                    // throws in Substring.
                    var phoneNumber = item.TahweelMobile.Replace("+2", String.Empty);

                    if (phoneNumber.Substring(0, 3) == "002")
                    {
                        phoneNumber = phoneNumber.Substring(3);
                    }

                    var finalPhonenumber = (phoneNumber.Substring(0, 1) == 0.ToString()
                        ? string.Empty
                        : 0.ToString()) + phoneNumber;

                    req.MerchantWalletAccount.MobileNumber = finalPhonenumber;
                }

                req.MerchantWalletAccount.IdentificationNumber = item.TahweelIdentNumber;
                req.MerchantWalletAccount.IdentificationType = Convert.ToInt32(item.TahweelIdentType);
                req.MerchantWalletAccount.NationalId = item.TahweelNationalId;
                // The governorate is copied from the cached issuance office only when the office
                // id is positive; First throws if that id is not in the cache.
                if (Convert.ToInt32(item.TahweelIssuancePlaceOfficeId) > 0)
                {
                    req.MerchantWalletAccount.GovernorateId = CacheManager.Instance.IssuancePlaceOfficeList.First(s => s.Id == Convert.ToInt32(item.TahweelIssuancePlaceOfficeId)).GovernorateId;
                    req.MerchantWalletAccount.IssuancePlaceOfficeId = Convert.ToInt32(item.TahweelIssuancePlaceOfficeId);
                }
                req.MerchantWalletAccount.IsParent = true;
            }

            // A MiGS account requires the bank's MiGS host record, otherwise the row fails with
            // this message. All credentials are RC4-encrypted, and only the user name is trimmed;
            // a null user name throws.
            if (isMigs)
            {
                var bankHostMaster = BankHostsDBHelper.GetBankHostMaster((int)BankHostList.MiGS, bankConfiguration.BankId);
                if (bankHostMaster == null)
                {
                    throw new SOLRANEXSystemException("Couldn't found MiGS Master");
                }

                req.MerchantMiGSAccount = new List<MiGSAccountVM>
                    {
                        new MiGSAccountVM
                        {
                            AMAUser = RC4DataEncryption.EncryptData(item.MiGSUser.Trim()),
                            AMAAccessCode = RC4DataEncryption.EncryptData(item.MiGSAccessCode),
                            AMAMerchantId = RC4DataEncryption.EncryptData(item.MiGSMerchantId),
                            AMAPassword = RC4DataEncryption.EncryptData(item.MiGSPassword),
                            AMASecretHashKey = RC4DataEncryption.EncryptData(item.MiGSSecretHashKey),
                            BankHostId = bankHostMaster.Id.GetValueOrDefault(),
                            BankId = bankConfiguration.BankId,
                            IsDeleted = false
                        }
                    };
            }

            // Same pattern for MPGS, except that all four values are trimmed before encryption, so
            // a null in any of them throws.
            if (isMpgs)
            {
                var bankHostMaster = BankHostsDBHelper.GetBankHostMaster((int)BankHostList.MPGS, bankConfiguration.BankId);
                if (bankHostMaster == null)
                {
                    throw new SOLRANEXSystemException("Couldn't found MPGS Master");
                }

                req.MerchantMPGSAccount = new List<MPGSAccountVM>
                    {
                        new MPGSAccountVM
                        {
                            MerchantName = RC4DataEncryption.EncryptData(item.MPGSMerchantName.Trim()),
                            Password = RC4DataEncryption.EncryptData(item.MPGSPassword.Trim()),
                            URL = RC4DataEncryption.EncryptData(item.MPGSURL.Trim()),
                            UserName = RC4DataEncryption.EncryptData(item.MPGSUsername.Trim()),
                            BankHostId = bankHostMaster.Id.GetValueOrDefault(),
                            BankId = bankConfiguration.BankId
                        }
                    };
            }

            // At most one of the following settlement branches matches, because each tests a
            // different SettlementAccType value. Types "1", "2" and "3" also set SettCountry from
            // the merchant's country, and any other value leaves the type unset.
            if (isSVA)
            {
                req.MerchantSettlementData.SettlementAccountType = (int?)SettlementAccountType.SVAAccount;
            }

            if (item.SettlementAccType == "1")
            {
                req.MerchantSettlementData.SettlementAccountType = (int?)SettlementAccountType.IBAN;
                req.MerchantSettlementData.SettCountry = item.CountryId;
            }

            if (item.SettlementAccType == "2")
            {
                req.MerchantSettlementData.SettlementAccountType = (int?)SettlementAccountType.BankCode;
                req.MerchantSettlementData.SettCountry = item.CountryId;
            }

            if (item.SettlementAccType == "3")
            {
                req.MerchantSettlementData.SettlementAccountType = (int?)SettlementAccountType.BankWallet;
                req.MerchantSettlementData.SettCountry = item.CountryId;
            }

            // Builds sixteen MDR entries: four card types (international, domestic, paylink, Amex)
            // for each of the Web, POS, MiniPOS and InvoicesAndLinks terminal types.
            req.MerchantMDRListData = new List<MerchantMDR>();

            var wavisaMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalVisaMasterCardMDRFlat) ? "0" : item.WebTerminalVisaMasterCardMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalVisaMasterCardMDRValue) ? "0" : item.WebTerminalVisaMasterCardMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalVisaMasterCardMDRMIN) ? "0" : item.WebTerminalVisaMasterCardMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalVisaMasterCardMDRMAX) ? "0" : item.WebTerminalVisaMasterCardMDRMAX),
                TerminalTypeId = (int)TerminalTypes.Web,
                MDRType = (int)CardTypes.InternationalCard
            };

            req.MerchantMDRListData.Add(wavisaMDR);

            var wadomMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalDomesticCardMDRFlat) ? "0" : item.WebTerminalDomesticCardMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalDomesticCardMDRValue) ? "0" : item.WebTerminalDomesticCardMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalDomesticCardMDRMIN) ? "0" : item.WebTerminalDomesticCardMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.WebTerminalDomesticCardMDRMAX) ? "0" : item.WebTerminalDomesticCardMDRMAX),
                TerminalTypeId = (int)TerminalTypes.Web,
                MDRType = (int)CardTypes.DomesticCard
            };

            req.MerchantMDRListData.Add(wadomMDR);

            // Paylink and Amex entries for Web, POS and MiniPOS are always zero; the row supplies
            // no values for them.
            var walinkMDR = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.Web,
                MDRType = (int)CardTypes.PaylinkCard
            };

            req.MerchantMDRListData.Add(walinkMDR);

            var waamex = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.Web,
                MDRType = (int)CardTypes.Amex
            };

            req.MerchantMDRListData.Add(waamex);

            var povisaMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.PosVisaMasterCardMDRFlat) ? "0" : item.PosVisaMasterCardMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.PosVisaMasterCardMDRValue) ? "0" : item.PosVisaMasterCardMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.PosVisaMasterCardMDRMIN) ? "0" : item.PosVisaMasterCardMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.PosVisaMasterCardMDRMAX) ? "0" : item.PosVisaMasterCardMDRMAX),
                TerminalTypeId = (int)TerminalTypes.POS,
                MDRType = (int)CardTypes.InternationalCard
            };

            req.MerchantMDRListData.Add(povisaMDR);

            var podomMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.PosDomesticCardMDRFlat) ? "0" : item.PosDomesticCardMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.PosDomesticCardMDRValue) ? "0" : item.PosDomesticCardMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.PosDomesticCardMDRMIN) ? "0" : item.PosDomesticCardMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.PosDomesticCardMDRMAX) ? "0" : item.PosDomesticCardMDRMAX),
                TerminalTypeId = (int)TerminalTypes.POS,
                MDRType = (int)CardTypes.DomesticCard
            };

            req.MerchantMDRListData.Add(podomMDR);

            var polinkMDR = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.POS,
                MDRType = (int)CardTypes.PaylinkCard
            };

            req.MerchantMDRListData.Add(polinkMDR);

            var poamex = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.POS,
                MDRType = (int)CardTypes.Amex
            };

            req.MerchantMDRListData.Add(poamex);

            var mpovisaMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosVisaMasterCardMDRFlat) ? "0" : item.MiniPosVisaMasterCardMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosVisaMasterCardMDRValue) ? "0" : item.MiniPosVisaMasterCardMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosVisaMasterCardMDRMIN) ? "0" : item.MiniPosVisaMasterCardMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosVisaMasterCardMDRMAX) ? "0" : item.MiniPosVisaMasterCardMDRMAX),
                TerminalTypeId = (int)TerminalTypes.MiniPOS,
                MDRType = (int)CardTypes.InternationalCard
            };

            req.MerchantMDRListData.Add(mpovisaMDR);

            var mpodomMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosDomesticCardMDRFlat) ? "0" : item.MiniPosDomesticCardMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosDomesticCardMDRValue) ? "0" : item.MiniPosDomesticCardMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosDomesticCardMDRMIN) ? "0" : item.MiniPosDomesticCardMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.MiniPosDomesticCardMDRMAX) ? "0" : item.MiniPosDomesticCardMDRMAX),
                TerminalTypeId = (int)TerminalTypes.MiniPOS,
                MDRType = (int)CardTypes.DomesticCard
            };

            req.MerchantMDRListData.Add(mpodomMDR);

            var mpolinkMDR = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.MiniPOS,
                MDRType = (int)CardTypes.PaylinkCard
            };

            req.MerchantMDRListData.Add(mpolinkMDR);

            var mpoamex = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.MiniPOS,
                MDRType = (int)CardTypes.Amex
            };

            req.MerchantMDRListData.Add(mpoamex);

            // For InvoicesAndLinks the international and domestic entries are zero, while the
            // paylink and Amex slots take the DigitalQR wallet and mVisa columns.
            var iplinkMDR = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.InvoicesAndLinks,
                MDRType = (int)CardTypes.InternationalCard
            };

            req.MerchantMDRListData.Add(iplinkMDR);

            var iavisaMDR = new MerchantMDR
            {
                MDRFlat = 0,
                MDRValue = 0,
                MinMDRLimits = 0,
                MaxMDRLimits = 0,
                TerminalTypeId = (int)TerminalTypes.InvoicesAndLinks,
                MDRType = (int)CardTypes.DomesticCard
            };

            req.MerchantMDRListData.Add(iavisaMDR);

            var qrwltahMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRWalletTahweelMDRFlat) ? "0" : item.DigitalQRWalletTahweelMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRWalletTahweelMDRValue) ? "0" : item.DigitalQRWalletTahweelMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRWalletTahweelMDRMIN) ? "0" : item.DigitalQRWalletTahweelMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRWalletTahweelMDRMAX) ? "0" : item.DigitalQRWalletTahweelMDRMAX),
                TerminalTypeId = (int)TerminalTypes.InvoicesAndLinks,
                MDRType = (int)CardTypes.PaylinkCard
            };

            req.MerchantMDRListData.Add(qrwltahMDR);

            var qrmvisaMDR = new MerchantMDR
            {
                MDRFlat = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRMVisaMDRFlat) ? "0" : item.DigitalQRMVisaMDRFlat),
                MDRValue = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRMVisaMDRValue) ? "0" : item.DigitalQRMVisaMDRValue),
                MinMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRMVisaMDRMIN) ? "0" : item.DigitalQRMVisaMDRMIN),
                MaxMDRLimits = Convert.ToDecimal(string.IsNullOrEmpty(item.DigitalQRMVisaMDRMAX) ? "0" : item.DigitalQRMVisaMDRMAX),
                TerminalTypeId = (int)TerminalTypes.InvoicesAndLinks,
                MDRType = (int)CardTypes.Amex
            };

            req.MerchantMDRListData.Add(qrmvisaMDR);

            // In the DEV environment, InvoiceCloud mirrors PayLink and both Meeza options are
            // cleared, and the web and VPOS acquirer ids are not copied; other environments copy
            // the acquirer ids and keep the flags as composed.
            if (Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.DEV.ToString())
            {
                req.Merchant.IsInvoiceCloud = req.Merchant.IsPayLink;
                req.Merchant.IsMeezaPreAuth = false;
                req.Merchant.IsSingleMessageForMeeza = false;
            }
            else
            {
                req.WebAcquirerId = item.WebAcquirerId;
                req.VposAcquirerId = item.VposAcquirerId;
            }

        }
        /// <summary>
        /// Gives the master its final status when there was nothing to process, using the same
        /// rules as the last-row branch in the worker. Example with MerchantCount 5: five Error
        /// rows give AllRecordsFailed, five Saved rows give Saved, and three Saved with two Error
        /// give SavedWithFailures. With no rows at all, Any() is false and the result is Saved only
        /// when MerchantCount is 0.
        /// </summary>
        private void CompleteBulkMerchantMaster()
        {
            var bulkMerchantDetails = BulkMerchantDetailsDBHelper.GetBulkMerchantDetails(0, BulkMerchantMaster.Id);
            if (bulkMerchantDetails.Any() && bulkMerchantDetails.Count(x => x.RecordStatus == (int)BulkMerchantDetailsStatus.Error) == BulkMerchantMaster.MerchantCount)
            {
                BulkMerchantMaster.Status = (int)BulkMerchantMasterStatus.AllRecordsFailed;
            }
            else
            {
                var countRecords = bulkMerchantDetails.Count(x => x.RecordStatus == (int)BulkMerchantDetailsStatus.Saved);
                BulkMerchantMaster.Status = countRecords == BulkMerchantMaster.MerchantCount
                    ? (int)BulkMerchantMasterStatus.Saved
                    : (int)BulkMerchantMasterStatus.SavedWithFailures;
            }

            BulkMerchantMaster.UpdateDate = DateTime.Now;
            BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(BulkMerchantMaster);

            // The master leaves the cache once finished, just as at the end of a normal run.
            var cached = CacheManager.Instance.BulkMerchantMasterList.FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);
            if (cached != null)
            {
                CacheManager.Instance.BulkMerchantMasterList.Remove(cached);
            }
        }

        /// <summary>
        /// Converts the numeric text to the integer method code. Non-numeric text throws
        /// FormatException, which fails the row in the caller.
        /// </summary>
        private static void FillMerchantNotificationMethod(SaveMerchantReq req, string notificationMethod)
        {
            req.MerchantNotificationMethod = Convert.ToInt32(notificationMethod);
        }
    }
}
