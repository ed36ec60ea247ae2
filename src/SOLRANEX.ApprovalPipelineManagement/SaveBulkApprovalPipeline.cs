/*
 * Runs a bulk approval batch by loading a bulk approval master and its detail rows, then sending
 * each pending detail through the single-approval save pipeline on a background task. Execute
 * depends on ValidateRequest having filled BulkApprovalMaster and BulkApprovalDetailsList. Execute
 * puts the master into the shared CacheManager list, and the worker checks that cached entry
 * before each item, so its presence and status 4 decide whether processing goes on. SaveApproval
 * records each item's outcome and counts successes in CountSaved, which the last item uses to pick
 * the final status of the master and the bulk action. Work-process callers wait for the batch;
 * other callers get their response while it is still running.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Hangfire;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// The master, its detail list and the success counter are instance state that the background
    /// worker reads and changes after Execute has returned.
    /// </summary>
    public class SaveBulkApprovalPipeline<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkApprovalReq, new()
        where R : SaveBulkApprovalRes, new()
    {
        #region Members  
        private int? CurrentUserId;         
        /// <summary>
        /// Loaded in ValidateRequest and added to the cache as the same object, so within this
        /// instance a status change made through the cached entry is also seen here, unless another
        /// call replaces that entry.
        /// </summary>
        private BulkApprovalMaster BulkApprovalMaster { get; set; }
        /// <summary>
        /// Holds every detail row of the master at first; Execute narrows it to the rows still in
        /// the Saving state.
        /// </summary>
        private List<BulkApprovalDetails> BulkApprovalDetailsList { get; set; }
        #endregion

        #region override functions
        protected override void ValidateRequest(T requestParameter)
        {

            // Ids of zero or less are rejected before any database read.
            if (requestParameter.BulkApprovalMasterId <= 0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkApprovalMaster = BulkApprovalMasterDBHelper.GetBulkApprovalMaster(requestParameter.BulkApprovalMasterId);

            if (BulkApprovalMaster == null)
            {
                throw new SOLRANEXSystemException("Bulk Approval Master File not Found");
            }

            if (BulkApprovalMaster != null)
            {
                // Loads all detail rows for the master; Execute filters them later.
                BulkApprovalDetailsList = BulkApprovalDetailsDBHelper.GetBulkApprovalDetails(0, BulkApprovalMaster.Id);
            }

        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Success is set before any item is processed, so a caller that does not wait gets
            // success even if items fail later; per-item results exist only on the detail, master
            // and bulk action rows.
            responseParameter.Success = SuccessEnum.Success;

            // Fetched once for the whole batch; it is updated at the end or on error, and skipped
            // when null.
            var bulkActions = BulkActionsDBHelper.GetBulkActions(null, null,null, requestParameter.BulkApprovalMasterId);

            // For the work process, the acting user and bank come from the master's owner and
            // overwrite the request values; both are later read with .Value, so other callers must
            // supply them.
            if (requestParameter.IsFromWorkProcess)
            {
               var currentUserProfile = UserProfileDBHelper.GetUserProfile(BulkApprovalMaster.UserId, false);
               requestParameter.CurrentUserId = BulkApprovalMaster.UserId;
                requestParameter.CurrentUserBankId = currentUserProfile.BankId;
            }

            // Adds the entry or replaces it, so the cache holds this instance's master object,
            // which the worker reads before each item.
            if (!CacheManager.Instance.BulkApprovalMasterList.Any(x => x.Id == BulkApprovalMaster.Id))
            {
                CacheManager.Instance.BulkApprovalMasterList.Add(BulkApprovalMaster);
            }
            else
            {
                var cachedBulkApprovalMaster = CacheManager.Instance.BulkApprovalMasterList.FirstOrDefault(x => x.Id == BulkApprovalMaster.Id);
                CacheManager.Instance.BulkApprovalMasterList.Remove(cachedBulkApprovalMaster);
                CacheManager.Instance.BulkApprovalMasterList.Add(BulkApprovalMaster);
            }

            var configuration = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ThreadCountBulkApprovalSave);
            int maxThreads = 0;
            // A non-integer setting throws before any background work starts.
            if (!int.TryParse(configuration, out maxThreads))
            {
                throw new SOLRANEXBusinessException("ThreadCountBulkApprovalSave configuration is not valid.");
            }

            var task = Task.Run(() =>
            {
                if (BulkApprovalDetailsList != null)
                {
                    // CountSaved starts from rows already Saved, so the final comparison with
                    // ApprovalsCount also counts rows saved by earlier runs.
                    CountSaved = BulkApprovalDetailsList.Where(x => x.RecordStatus == (int)BulkApprovalDetailsStatus.Saved).Count();
                    // Keeps only rows in the Saving state and reverses them, so the queue handles
                    // them from last to first in the loaded order.
                    BulkApprovalDetailsList = BulkApprovalDetailsList.Where(x => x.RecordStatus == (int)BulkApprovalDetailsStatus.Saving).ToList().AsEnumerable().Reverse().ToList();
                    if (BulkApprovalDetailsList.Count() > 0)
                    {
                        // Status 4 is the value the worker requires on the cached master; it is
                        // written only when there are rows to process.
                        BulkApprovalMaster.Status = 4;
                        BulkApprovalMaster.UpdateDate = DateTime.Now;
                        BulkApprovalMasterDBHelper.SaveBulkApprovalMaster(BulkApprovalMaster);
                    }
                }

                // Sets the worker count for the loop below to one, so items are handled one at a
                // time in queue order.
                maxThreads = 1;

                var queue = new ConcurrentQueue<BulkApprovalDetails>(BulkApprovalDetailsList);
                List<Task> runningThreads = new List<Task>();
                for (int i = 0; i < maxThreads; ++i)
                {

                    runningThreads.Add(Task.Run(() =>
                    {
                        while (!queue.IsEmpty)
                        {
                            BulkApprovalDetails item;
                            bool success = queue.TryDequeue(out item);

                            if (success)
                            {
                                try
                                {
                                    var cachedBulkApprovalMaster = CacheManager.Instance.BulkApprovalMasterList.FirstOrDefault(x => x.Id == BulkApprovalMaster.Id);

                                    // A missing cache entry or a status other than 4 stops this
                                    // worker and leaves the remaining items queued. The error path
                                    // removes the cache entry, so a failure on one item also stops
                                    // the next.
                                    if (cachedBulkApprovalMaster != null && cachedBulkApprovalMaster.Status == 4)
                                    {
                                        item.UpdateDate = DateTime.Now;
                                        // The row is marked Saving and saved before the pipeline
                                        // call, so a row that is interrupted mid-save still
                                        // matches the Saving filter on a later run.
                                        item.RecordStatus = (int)BulkApprovalDetailsStatus.Saving;
                                        BulkApprovalDetailsDBHelper.SaveBulkApprovalDetails(item);
                                        SaveApprovalPipeline saveApproval = new SaveApprovalPipeline()
                                        {
                                            IsBackgroundTask = true,
                                            AllowAnonymous=true
                                        };
                                        SaveApprovalPipelineReq req = new SaveApprovalPipelineReq
                                        {
                                            SessionId = requestParameter.SessionId,
                                            AuditLogSessionId = requestParameter.AuditLogSessionId,
                                        };
                                        // CurrentUserBankId must have a value here, either from
                                        // the caller or from the work-process branch.
                                        req.Pipeline = ApprovalPipelineDBHelper.GetApprovalPipeline(item.ApprovalId, requestParameter.CurrentUserBankId.Value);
                                        req.Pipeline.Status = requestParameter.BulkStatus;
                                        req.CurrentUserId = requestParameter.CurrentUserId.Value;
                                        req.Pipeline.RejectReason = requestParameter.RejectReason;
                                        req.IsQueued = requestParameter.IsFromWorkProcess;

                                        this.SaveApproval(saveApproval, req, item);

                                        // Runs only after the last item has been dequeued; with
                                        // one worker this is the final item, and it settles the
                                        // batch outcome.
                                        if (queue.Count == 0 && cachedBulkApprovalMaster.Status != (int)BulkApprovalMasterStatus.Cancelled)
                                        {
                                            int bulkActionsStatus;
                                            var BulkApprovalDetailsListCount = BulkApprovalDetailsDBHelper.GetBulkApprovalDetails(0, BulkApprovalMaster.Id);

                                            // Rows are reloaded from the database. Example: with
                                            // ApprovalsCount 5 and all 5 rows in Error, the master
                                            // becomes AllRecordsFailed and the bulk action becomes
                                            // Failed.
                                            if (BulkApprovalDetailsListCount.Any() && BulkApprovalDetailsListCount.Count(x => x.RecordStatus == (int)BulkApprovalDetailsStatus.Error) == BulkApprovalMaster.ApprovalsCount)
                                            {
                                                BulkApprovalMaster.Status = (int)BulkApprovalMasterStatus.AllRecordsFailed;
                                                bulkActionsStatus = (int)BulkActionsStatus.Failed;
                                            }
                                            else
                                            {
                                                // Example: with ApprovalsCount 10, 3 rows saved
                                                // earlier and 7 processed now, 7 successes give
                                                // CountSaved 10, so Saved and Success; 6 successes
                                                // give 9, so SavedWithFailures and
                                                // SuccessWithRollBacks.
                                                BulkApprovalMaster.Status = CountSaved == BulkApprovalMaster.ApprovalsCount ? (int)BulkApprovalMasterStatus.Saved : (int)BulkApprovalMasterStatus.SavedWithFailures;
                                                bulkActionsStatus = CountSaved == BulkApprovalMaster.ApprovalsCount ? (int)BulkActionsStatus.Success : (int)BulkActionsStatus.SuccessWithRollBacks;

                                            }
                                            BulkApprovalMaster.UpdateDate = DateTime.Now;
                                            BulkApprovalMasterDBHelper.SaveBulkApprovalMaster(BulkApprovalMaster);
                                            // Removing the cache entry closes the batch; any later
                                            // gate check for this master fails.
                                            if (CacheManager.Instance.BulkApprovalMasterList.Any(x => x.Id == BulkApprovalMaster.Id))
                                            {
                                                var cachedBulkApprovalMasterToRem = CacheManager.Instance.BulkApprovalMasterList.FirstOrDefault(x => x.Id == BulkApprovalMaster.Id);
                                                CacheManager.Instance.BulkApprovalMasterList.Remove(cachedBulkApprovalMasterToRem);
                                            }

                                            if (bulkActions != null)
                                            {
                                                bulkActions.StatusId = bulkActionsStatus;
                                                bulkActions.UpdatedDate = DateTime.Now;
                                                BulkActionsDBHelper.SaveBulkActions(bulkActions);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception on any item marks the whole master as Error and
                                    // removes it from the cache, so the loop's next item fails the
                                    // gate and the worker returns.
                                    BulkApprovalMaster.Status = (int)BulkApprovalMasterStatus.Error;
                                    BulkApprovalMaster.UpdateDate = DateTime.Now;
                                    BulkApprovalMasterDBHelper.SaveBulkApprovalMaster(BulkApprovalMaster);
                                    if (CacheManager.Instance.BulkApprovalMasterList.Any(x => x.Id == BulkApprovalMaster.Id))
                                    {
                                        var cachedBulkApprovalMasterToRem = CacheManager.Instance.BulkApprovalMasterList.FirstOrDefault(x => x.Id == BulkApprovalMaster.Id);
                                        CacheManager.Instance.BulkApprovalMasterList.Remove(cachedBulkApprovalMasterToRem);
                                    }

                                    if (bulkActions != null)
                                    {
                                        bulkActions.StatusId = 7;
                                        bulkActions.UpdatedDate = DateTime.Now;
                                        BulkActionsDBHelper.SaveBulkActions(bulkActions);
                                    }
                                    LogManager.LogException(ex, 0, null);
                                }
                            }

                        }
                    }));
                }
                
                // The outer task completes only after every worker has finished.
                Task.WaitAll(runningThreads.ToArray());

            });

            // Only work-process calls block until the batch is done; other calls return while the
            // task keeps running.
            if (requestParameter.IsFromWorkProcess)
                task.Wait();
        }




        #endregion

        #region private methods
        static Mutex mut = new Mutex();
        static object _lock = new object();
        /// <summary>
        /// Counts rows already Saved plus rows whose pipeline call succeeded in this run; it is
        /// incremented in SaveApproval.
        /// </summary>
        private int CountSaved = 0;
        /// <summary>
        /// Runs the single-approval pipeline for one item and saves the item's outcome. Failures
        /// from the pipeline call are caught here and only recorded on the item.
        /// </summary>
        private void SaveApproval(SaveApprovalPipeline saveApproval, SaveApprovalPipelineReq req, BulkApprovalDetails item)
        {

            try
            {
                var saveApprovalRes = saveApproval.ExecuteOperation(req);

                // A null response and a non-success response are both recorded as failures.
                if (saveApprovalRes != null && saveApprovalRes.Success == SuccessEnum.Success)
                {
                    item.InsertionMessage = "Saved Successfully.";
                    item.RecordStatus = (int)BulkApprovalStatus.ProccessComplete;
                    CountSaved++;
                }
                else
                {
                    if (saveApprovalRes != null)
                    {
                        // Example: ticket X with errors a and b gives "Error Ticket Id: X Errors:
                        // a.b".
                        item.InsertionMessage = "Error Ticket Id: " + saveApprovalRes.ErrorTicket + " Errors: " + string.Join(".", saveApprovalRes.Errors.ToArray());
                    }
                    else
                    {
                        item.InsertionMessage = "Can't connect to save Approval service.";
                    }
                    item.RecordStatus = (int)BulkApprovalStatus.ProccessedWithFailure;

                }
                item.UpdateDate = DateTime.Now;
                BulkApprovalDetailsDBHelper.SaveBulkApprovalDetails(item);
            }
            catch (Exception)
            {
                // Any exception, from the pipeline call or from the save above, gets the same
                // message as a null response; UpdateDate is not changed on this path.
                item.InsertionMessage = "Can't connect to save Approval service.";
                item.RecordStatus = (int)BulkApprovalStatus.ProccessedWithFailure;
                BulkApprovalDetailsDBHelper.SaveBulkApprovalDetails(item);
            }
        }
        #endregion

    }
}
