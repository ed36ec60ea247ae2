/*
 * Saves a verified bulk request-to-pay file. It marks the master record as Saving and caches it,
 * then sends each pending detail row as its own R2P request on background worker tasks.
 * ValidateRequest loads the master and its rows into instance state that Execute relies on, so it
 * must run first. Execute reports success once the master is marked Saving, while a detached task
 * drains a shared queue of rows with a configurable number of workers. Each row is mapped by
 * ComposeRequest and sent by SendR2P, which records the outcome on the row; the worker that
 * finishes the last row sets the final master status and drops the master from the cache.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.MerchantMessages;
using Common.Message.UserManagementMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SOLRANEX.MerchantManagement
{
    public class SaveBulkR2P<T, R> : TransformOperationBase<T, R>
    where T : SaveBulkR2PReq, new()
    where R : SaveBulkR2PRes, new()
    {
        /// <summary>
        /// Loaded in ValidateRequest and shared by Execute and every worker task; its Status is
        /// written back to the database at each stage of the run.
        /// </summary>
        private BulkR2PMaster BulkR2PMaster { get; set; }
        /// <summary>
        /// Set by a worker before each row is composed; ComposeRequest reads its MerchantId.
        /// </summary>
        private Merchant currentMerchant { get; set; }
        /// <summary>
        /// Detail rows of the master, loaded in ValidateRequest and reloaded by the worker that
        /// finishes the last row to decide the final master status.
        /// </summary>
        private List<BulkR2PDetails> BulkR2PDetailsList { get; set; }
        int CountSaved = 0;
        /// <summary>
        /// Collects start and end markers for validation, execution and the background task; it is
        /// written to the log only after all workers finish.
        /// </summary>
        StringBuilder serviceLogs = new StringBuilder();
        protected override void ValidateRequest(T requestParameter)
        {
            serviceLogs.AppendLine($"--- Start ValidateRequest BulkMerchantMasterId:{requestParameter.BulkR2PMasterId} - Date {DateTime.Now}");
            // Ids of zero or below are rejected before any database lookup.
            if (requestParameter.BulkR2PMasterId <= 0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkR2PMaster = BulkR2PMasterDBHelper.GetBulkR2PMaster(requestParameter.BulkR2PMasterId);
            if (BulkR2PMaster == null)
            {
                throw new SOLRANEXSystemException("Bulk R2P Master File not Found");
            }

            // Only the user who owns the bulk file may save it.
            if (BulkR2PMaster != null && BulkR2PMaster.UserId != profile.UserId)
            {
                throw new SOLRANEXSystemException("User unAuthorized to save this bulk R2P file");
            }
            // Only files in VerificationSucceeded, VerificationPartlySucceeded or Saved status may
            // be saved; a master whose Status is null passes this check.
            if (BulkR2PMaster != null && (BulkR2PMaster.Status != (int)BulkMerchantMasterStatus.VerificationSucceeded && BulkR2PMaster.Status != (int)BulkMerchantMasterStatus.VerificationPartlySucceeded && BulkR2PMaster.Status != (int)BulkMerchantMasterStatus.Saved))
            {
                if (BulkR2PMaster.Status != null)
                {
                    throw new SOLRANEXSystemException("This file is not enabled to save, Current status " +
                        ((BulkMerchantMasterStatus)BulkR2PMaster.Status.Value).ToString());
                }
            }

            if (BulkR2PMaster != null)
            {
                // Rows are kept for Execute, which filters out those already Sent or Invalid.
                BulkR2PDetailsList = BulkR2PDetailsDBHelper.GetBulkR2PDetails(0, BulkR2PMaster.Id);
            }

            serviceLogs.AppendLine($"--- End ValidateRequest BulkR2PMasterId:{requestParameter.BulkR2PMasterId} - Date {DateTime.Now}");
        }
        /// <summary>
        /// Static, so one mutex guards the queue dequeue and the in-flight counter for the workers
        /// of every instance in the process.
        /// </summary>
        private static Mutex mut = new Mutex();
        private static object _lock = new object();
        protected override void Execute(T requestParameter, R responseParameter)
        {
            serviceLogs.AppendLine($"--- Start Execute BulkR2PMasterId:{requestParameter.BulkR2PMasterId} - Date {DateTime.Now}");

            try
            {
                #region Save Bulk Application Master
                // Saving status is persisted first; workers keep taking rows only while the cached
                // master is in this status.
                BulkR2PMaster.Status = (int)BulkMerchantMasterStatus.Saving;
                BulkR2PMaster.UpdateDate = DateTime.Now;
                BulkR2PMasterDBHelper.SaveBulkR2PMaster(BulkR2PMaster);

                responseParameter.Success = SuccessEnum.Success;
                #endregion

                #region update Cache and starts processing applications
                // Puts this instance's object in the cache, replacing any earlier copy, so the
                // workers' status checks see the object this run updates.
                if (!CacheManager.Instance.BulkR2PMasterList.Any(x => x.Id == BulkR2PMaster.Id))
                {
                    CacheManager.Instance.BulkR2PMasterList.Add(BulkR2PMaster);
                }
                else
                {
                    var cachedBulkMerchantMaster = CacheManager.Instance.BulkR2PMasterList.FirstOrDefault(x => x.Id == BulkR2PMaster.Id);
                    CacheManager.Instance.BulkR2PMasterList.Remove(cachedBulkMerchantMaster);
                    CacheManager.Instance.BulkR2PMasterList.Add(BulkR2PMaster);
                }
                #endregion
                string maxAllowedThreads = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ThreadCountBulkR2PSave);
                int maxThreads = 0;
                // A non-numeric setting fails the request before any background work starts, and
                // the outer catch then marks the master Failed.
                if (!int.TryParse(maxAllowedThreads, out maxThreads))
                {
                    throw new SOLRANEXBusinessException("ThreadCountBulkMerchantSave configuration is not valid.");
                }
                // Not awaited: the response returns Success while rows are still being sent and
                // the master is still in Saving status.
                Task.Run(() =>
                {

                    serviceLogs.AppendLine($"--- Start Task SaveBulkR2P BulkR2PMasterId:{requestParameter.BulkR2PMasterId} - Date {DateTime.Now}");
                    // Pending rows are those not already Sent or Invalid, so a rerun sends only
                    // rows still outstanding; their order is reversed before queueing.
                    var lst = BulkR2PDetailsList.Where(x => x.RecordStatus != (int)R2PMasterDetailStatus.Sent && x.RecordStatus != (int)R2PMasterDetailStatus.Invalid).Reverse();
                    // Worker count is capped at 20, so a setting of 50 gives 20 workers; a setting
                    // of 0 or less starts no worker and leaves every row untouched.
                    maxThreads = maxThreads > 20 ? 20 : maxThreads;

                    var q = new ConcurrentQueue<BulkR2PDetails>(lst);
                    // Counts rows dequeued but not yet finished; together with an empty queue it
                    // identifies the worker handling the final row.
                    int inFlight = 0;
                    List<Task> tasks = new List<Task>();
                    for (int thCntr = 0; thCntr < maxThreads; thCntr++)
                    {

                        // Staggers worker starts by 10 ms each.
                        Thread.Sleep(10);
                        tasks.Add(Task.Run(() =>
                        {
                            while (!q.IsEmpty)
                            {
                                // The dequeue and the counter increment happen together under the
                                // mutex, so a row taken from the queue is always counted before
                                // the last-row check can see an empty queue.
                                mut.WaitOne();
                                BulkR2PDetails item;
                                var success = q.TryDequeue(out item);
                                if (success) inFlight++;
                                mut.ReleaseMutex();
                                if (success)
                                {
                                    try
                                    {
                                        // The cached master is reread for every row; if it is gone
                                        // or no longer Saving, this worker returns and the
                                        // remaining rows stay queued.
                                        var pendingMasterApp = CacheManager.Instance.BulkR2PMasterList.FirstOrDefault(x => x.Id == BulkR2PMaster.Id);
                                        if (pendingMasterApp != null && pendingMasterApp.Status == (int)BulkMerchantMasterStatus.Saving)
                                        {

                                            // The merchant is reloaded for every row from the
                                            // master's MerchantRefId; if it is not found, the row
                                            // is skipped without changing its status.
                                            currentMerchant = MerchantDBHelper.GetMerchant((long)BulkR2PMaster.MerchantRefId, false);
                                            if (currentMerchant != null && lst.Any())
                                            {
                                                {
                                                    item.UpdateDate = DateTime.Now;
                                                    // The row is saved as Sending before the call, so a
                                                    // row whose send was interrupted differs from rows
                                                    // never started.
                                                    item.RecordStatus = (int)R2PMasterDetailStatus.Sending;
                                                    BulkR2PDetailsDBHelper.SaveBulkR2PDetails(item);
                                                    R2PReq req = new R2PReq
                                                    {
                                                        SessionId = requestParameter.SessionId,
                                                        AuditLogSessionId = requestParameter.AuditLogSessionId
                                                    };
                                                    ComposeRequest(req, item);
                                                    SendR2P(req, item);
                                                    mut.WaitOne();
                                                    // With 3 rows and 2 workers, only the worker whose
                                                    // decrement brings inFlight to 0 after the queue has
                                                    // emptied runs the final step below.
                                                    var isLast = --inFlight == 0 && q.IsEmpty;
                                                    mut.ReleaseMutex();
                                                    if (isLast && pendingMasterApp.Status != (int)BulkMerchantMasterStatus.Cancelled)
                                                    {
                                                        // Rows are reloaded from the database because other
                                                        // workers changed them; any row not Sent or Invalid,
                                                        // such as InvalidRequest, makes the result
                                                        // VerificationPartlySucceeded, otherwise Sent.
                                                        BulkR2PDetailsList = BulkR2PDetailsDBHelper.GetBulkR2PDetails(0, BulkR2PMaster.Id);
                                                        BulkR2PMaster.Status = BulkR2PDetailsList.Any(x => x.RecordStatus != (int)R2PMasterDetailStatus.Sent && x.RecordStatus != (int)R2PMasterDetailStatus.Invalid) ? (int)BulkMerchantMasterStatus.VerificationPartlySucceeded : (int)BulkMerchantMasterStatus.Sent;
                                                        BulkR2PMaster.UpdateDate = DateTime.Now;
                                                        BulkR2PMasterDBHelper.SaveBulkR2PMaster(BulkR2PMaster);
                                                        // Finished masters are removed from the cache.
                                                        if (CacheManager.Instance.BulkR2PMasterList.Any(x => x.Id == BulkR2PMaster.Id))
                                                        {
                                                            var cachedBulkMerchantMaster = CacheManager.Instance.BulkR2PMasterList.FirstOrDefault(x => x.Id == BulkR2PMaster.Id);
                                                            CacheManager.Instance.BulkR2PMasterList.Remove(cachedBulkMerchantMaster);
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        else return;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure while handling a row marks the whole master
                                        // Failed and removes it from the cache, which makes the
                                        // other workers stop at their next row.
                                        BulkR2PMaster.Status = (int)BulkMerchantMasterStatus.Failed;
                                        BulkR2PMaster.UpdateDate = DateTime.Now;
                                        BulkR2PMasterDBHelper.SaveBulkR2PMaster(BulkR2PMaster);
                                        if (CacheManager.Instance.BulkR2PMasterList.Any(x => x.Id == BulkR2PMaster.Id))
                                        {
                                            var cachedBulkR2PMaster = CacheManager.Instance.BulkR2PMasterList.FirstOrDefault(x => x.Id == BulkR2PMaster.Id);
                                            CacheManager.Instance.BulkR2PMasterList.Remove(cachedBulkR2PMaster);
                                        }
                                        LogManager.LogException(ex.Message, ex);
                                    }
                                }
                            }
                        }));
                    }


                    // Waits for every worker before the collected log is written.
                    Task.WaitAll(tasks.ToArray());
                    serviceLogs.AppendLine($"--- Start Task SaveBulkR2P BulkR2PMasterId:{requestParameter.BulkR2PMasterId} - Date {DateTime.Now}");
                    serviceLogs.AppendLine($"--- End Execute BulkR2PMasterId:{requestParameter.BulkR2PMasterId} - Date {DateTime.Now}");
                    LogManager.LogMessage(serviceLogs, "SaveBulkR2P");
                });


            }
            catch (Exception ex)
            {
                // Covers only failures before the background task starts, such as saving the
                // master or reading the thread setting; the master is marked Failed and the
                // exception is rethrown to the caller.
                BulkR2PMaster.Status = (int)BulkMerchantMasterStatus.Failed;
                BulkR2PMaster.UpdateDate = DateTime.Now;
                BulkR2PMasterDBHelper.SaveBulkR2PMaster(BulkR2PMaster);
                LogManager.LogException(ex.Message, ex);
                throw;
            }

        }
        /// <summary>
        /// Maps a detail row's text fields onto the R2P request; an unparsable amount becomes 0 and
        /// an unparsable tips flag becomes false.
        /// </summary>
        void ComposeRequest(R2PReq req, BulkR2PDetails item)
        {
            // Format "0" writes the merchant id as a whole number with no decimal places.
            req.MerchantId = currentMerchant.MerchantId.ToString("0");
            req.TerminalId = item.TerminalLabel;
            req.MobileNumber = item.ReceiverId;
            decimal amount = 0;
            decimal.TryParse(item.TransactionAmount, out amount);
            req.Amount = amount;

            bool tipsEnabled = false;
            bool.TryParse(item.TipsEnabled, out tipsEnabled);
            req.Tip = tipsEnabled;

            // Convenience fees are set only when tips are disabled; with tips enabled both fee
            // fields keep the request's defaults.
            if (tipsEnabled == false)
            {
                decimal convenienceFeesFixedAmount = 0;
                decimal.TryParse(item.FixedConvenienceFees, out convenienceFeesFixedAmount);

                decimal convenienceFeesPercentageAmount = 0;
                decimal.TryParse(item.PercentageConvenienceFees, out convenienceFeesPercentageAmount);

                req.ConvenienceFeeFixed = convenienceFeesFixedAmount;
                req.ConvenienceFeePercentage = convenienceFeesPercentageAmount;
            }


            req.BillNumber = item.BillNumber;
            req.ConsumerMobileNumber = item.MobileNumber;
            req.LoyaltyNumber = item.LoyaltyNumber;
            req.CustomerLabel = item.CustomerLabel;
            req.PurposeOfTransaction = item.PurposeOfTransaction;
            req.TransactionReference = item.TransactionReference;

        }
        /// <summary>
        /// Sends one request and records the outcome on the row: Sent with the transaction id as
        /// QROrderId, or InvalidRequest with the service's message.
        /// </summary>
        void SendR2P(R2PReq req, BulkR2PDetails item)
        {
            try
            {

                R2PService r2PService = new R2PService();
                var response = r2PService.ExecuteOperation(req);
                if (response.Success == SuccessEnum.Success)
                {
                    ///////- Update Saved bulkR2PDetails as R2P Sent-/////
                    item.RecordStatus = (int)R2PMasterDetailStatus.Sent;
                    item.QROrderId = response.TxnId;
                    item.InsertionMessage = "Sent";
                    ////////end update///////

                }
                else
                {
                    //////////InValidRequest///////////
                    item.RecordStatus = (int)R2PMasterDetailStatus.InvalidRequest;
                    item.InsertionMessage = response.Message;
                    //////////end InValidRequest///////

                }
                // The outcome is saved with a new UpdateDate whether the send succeeded or not.
                item.UpdateDate = DateTime.Now;
                BulkR2PDetailsDBHelper.SaveBulkR2PDetails(item);
            }

            catch (Exception ex)
            {

                // A call that throws also ends as InvalidRequest, so the row counts as not sent
                // when the final master status is computed.
                item.InsertionMessage = "Can't connect to send R2P.";
                item.RecordStatus = (int)R2PMasterDetailStatus.InvalidRequest;
                BulkR2PDetailsDBHelper.SaveBulkR2PDetails(item);
                LogManager.LogException(ex.Message, ex);
            }
        }
    }
}
