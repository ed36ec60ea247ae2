/*
 * Runs three endless background polling loops that fetch queued bulk actions from the database and
 * push each one through existing operations. Init starts each loop once on a thread-pool task. The
 * terminal loop validates and then saves queued bulk terminal batches. The merchant loop approves
 * queued bulk approval items, and the edit loop approves queued edit items without any hour
 * window. Every loop sleeps one minute between passes, buffers its progress lines in a
 * StringBuilder flushed to its own log category, and after an ordinary exception logs it, waits
 * ten seconds and keeps going.
 */
using Common.Message.ApprovalPipelineMessages;
using Common.Message.TerminalMessages;
using Framework.Manager;
using SOLRANEX.ApprovalPipelineManagement;
using SOLRANEX.DBHelper;
using SOLRANEX.TerminalManagement;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SOLRANEX.BulkManager
{
    public static class BulkWorkerProcess
    {
        /// <summary>
        /// Each task field holds the running loop it started; Init treats null as not yet started,
        /// so it does not start a second copy of that loop.
        /// </summary>
        private static Task _terminalTask;
        private static Task _approvalTask;
        private static Task _editApprovalTask;

        /// <summary>
        /// Returns at once, because Task.Run only schedules each loop. Exceptions thrown inside a
        /// loop are captured by its task and never reach this catch, so this catch only sees
        /// scheduling failures.
        /// </summary>
        public static void Init()
        {
            try
            {
                if (_terminalTask == null)
                {
                    _terminalTask = Task.Run(() =>
                    {
                        StartTerminal();
                    });
                }

                if (_approvalTask == null)
                {
                    _approvalTask = Task.Run(() =>
                    {
                        StartMerchant();
                    });
                }

                if (_editApprovalTask == null)
                {
                    _editApprovalTask = Task.Run(() =>
                    {
                        StartEditMerchant();
                    });
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Each pass reads the hour window, fetches queued items when the current hour is inside
        /// it, validates then saves every item that has a terminal master id, sleeps a minute and
        /// flushes the log buffer.
        /// </summary>
        private static void StartTerminal()
        {
            var logString = new StringBuilder();
            // Set while a pass is fetching and processing, then cleared at the end of that pass or
            // in either catch block.
            var hasDone = false;

            // This line stays in the buffer and is written together with the first pass's log
            // output.
            logString.AppendLine($"--- Init Start: Date {DateTime.Now}");

            while (true)
            {
                try
                {
                    logString.AppendLine($"--- Start Fetching Bulk Configuration Date: Date {DateTime.Now}");

                    // The window is re-read on every pass, so a configuration change takes effect
                    // on the next pass, at most about a minute later, without a restart.
                    var bulkStart = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.BulkHourStart);
                    var bulkEnd = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.BulkHourEnd);

                    logString.AppendLine($"--- End Fetching Bulk Configuration Date: Start {bulkStart} End {bulkEnd} Date {DateTime.Now}");

                    // A value that fails to parse becomes 0. A missing start therefore admits
                    // every hour, while a missing end admits only hour 0.
                    int.TryParse(bulkStart, out int bulkStartHour);
                    int.TryParse(bulkEnd, out int bulkEndHour);

                    // Both bounds are inclusive on the 0 to 23 hour. With start 1 and end 5,
                    // passes run from 01:00 through 05:59. A window written across midnight, such
                    // as 22 to 6, matches no hour, because no hour is both at least 22 and at most
                    // 6.
                    if (!hasDone && DateTime.Now.Hour >= bulkStartHour && DateTime.Now.Hour <= bulkEndHour)
                    {
                        logString.AppendLine($"--- Start Fetching InQueued Bulks: Date {DateTime.Now}");
                        hasDone = true;
                        // The same fetch is shared with the other loops; this loop passes false
                        // and 2, and uses only rows carrying a terminal master id.
                        var items = BulkActionsDBHelper.GetInQueuedBulkActions(false, 2);
                        logString.AppendLine($"--- End Fetching InQueued Bulks: Date {DateTime.Now}");
                        if (items.Any(x => x.BulkTerminalMasterId != null))
                        {
                            foreach (var item in items.Where(x => x.BulkTerminalMasterId != null))
                            {
                                // Only the end hour is re-checked per item, so a long batch stops
                                // doing work once the window closes. With end 5, an item reached
                                // at 06:00 is skipped, though the loop still walks the remaining
                                // items.
                                if (DateTime.Now.Hour <= bulkEndHour)
                                {
                                    logString.AppendLine($"--- Start Processing Bulk: Id {item.BulkTerminalMasterId} Date {DateTime.Now}");
                                    if (item.BulkTerminalMasterId != null)
                                    {
                                        logString.AppendLine($"--- Start Validating Bulk: Id {item.BulkTerminalMasterId} Date {DateTime.Now}");

                                        //Validate
                                        var validate = new ValidateBulkTerminal
                                        {
                                            IsBackgroundTask = true,
                                            AllowAnonymous = true
                                        };

                                        // The validation result is discarded, so the save below
                                        // runs whatever validation returned; only an exception
                                        // stops this item.
                                        _ = validate.ExecuteOperation(new ValidateBulkTerminalReq
                                        {
                                            BulkTerminalMasterId = item.BulkTerminalMasterId
                                        });

                                        logString.AppendLine($"--- End Validating Bulk: Id {item.BulkTerminalMasterId} Date {DateTime.Now}");

                                        logString.AppendLine($"--- Start Saving Bulk: Id {item.BulkTerminalMasterId} Date {DateTime.Now}");

                                        //Save
                                        var save = new SaveBulkTerminal
                                        {
                                            IsBackgroundTask = true,
                                            AllowAnonymous = true
                                        };

                                        // The null filter above ensures a value here, so reading
                                        // .Value does not throw.
                                        _ = save.ExecuteOperation(new SaveBulkTerminalReq
                                        {
                                            BulkTerminalMasterId = item.BulkTerminalMasterId.Value
                                        });

                                        logString.AppendLine($"--- End Saving Bulk: Id {item.BulkTerminalMasterId} Date {DateTime.Now}");
                                    }
                                    logString.AppendLine($"--- End Processing Bulk: Id {item.BulkTerminalMasterId} Date {DateTime.Now}");
                                }
                            }
                        }
                        // Cleared so the next pass can fetch again.
                        hasDone = false;
                    }

                    logString.AppendLine($"--- Start Delay: Date {DateTime.Now}");
                    // Blocks this thread-pool thread for the whole minute, so passes happen at
                    // most once a minute plus the time spent processing.
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                    logString.AppendLine($"--- End Delay: Date {DateTime.Now}");

                    // The buffer is flushed after the delay, so a pass's lines reach the log about
                    // a minute after the work. Clearing it keeps each log entry to one pass.
                    LogManager.LogMessage(logString, "BulkTerminal");
                    logString.Clear();
                }
                catch (ThreadAbortException ex)
                {
                    // Returning ends this loop for good. Init will not restart it, because
                    // _terminalTask is no longer null.
                    LogManager.LogException("Bulk Terminal Worker Process Exception", ex);
                    logString.AppendLine($"--- Exception: {ex.Message} Date {DateTime.Now}");
                    LogManager.LogMessage(logString, "BulkTerminal");
                    logString.Clear();
                    hasDone = false;
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure, including one from a single item, abandons the rest of
                    // this pass. The partial progress lines and the message are flushed, then
                    // after ten seconds the loop starts over by re-reading the window and fetching
                    // again.
                    LogManager.LogException("Bulk Terminal Worker Process Exception", ex);
                    logString.AppendLine($"--- Exception: {ex.Message} Date {DateTime.Now}");
                    LogManager.LogMessage(logString, "BulkTerminal");
                    logString.Clear();
                    hasDone = false;
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                }
            }
        }

        /// <summary>
        /// Follows the same pass structure as the terminal loop. It fetches with false and 1, keeps
        /// rows with an approval master id, and approves each through SaveBulkApprovalPipeline.
        /// </summary>
        private static void StartMerchant()
        {
            var logString = new StringBuilder();
            var hasDone = false;

            logString.AppendLine($"--- Init Start: Date {DateTime.Now}");
            while (true)
            {
                try
                {
                    logString.AppendLine($"--- Start Fetching Bulk Configuration Date: Date {DateTime.Now}");

                    var bulkStart = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.BulkHourStart);
                    var bulkEnd = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.BulkHourEnd);

                    logString.AppendLine($"--- End Fetching Bulk Configuration Date: Start {bulkStart} End {bulkEnd} Date {DateTime.Now}");

                    // As in the terminal loop, an unparsable start becomes 0 and admits every
                    // hour, and an unparsable end becomes 0 and admits only hour 0.
                    int.TryParse(bulkStart, out int bulkStartHour);
                    int.TryParse(bulkEnd, out int bulkEndHour);

                    if (!hasDone && DateTime.Now.Hour >= bulkStartHour && DateTime.Now.Hour <= bulkEndHour)
                    {
                        logString.AppendLine($"--- Start Fetching InQueued Bulks: Date {DateTime.Now}");
                        hasDone = true;
                        var items = BulkActionsDBHelper.GetInQueuedBulkActions(false, 1);
                        logString.AppendLine($"--- End Fetching InQueued Bulks: Date {DateTime.Now}");
                        if (items.Any(x => x.BulkApprovalMasterId != null))
                        {
                            foreach (var item in items.Where(x => x.BulkApprovalMasterId != null))
                            {
                                // Stops doing work on items once the current hour passes the
                                // configured end, while the rest of the list is still walked.
                                if (DateTime.Now.Hour <= bulkEndHour)
                                {
                                    logString.AppendLine($"--- Start Processing Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");
                                    if (item.BulkApprovalMasterId != null)
                                    {
                                        logString.AppendLine($"--- Start Approving Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");

                                        var aprove = new SaveBulkApprovalPipeline
                                        {
                                            IsBackgroundTask = true,
                                            AllowAnonymous = true
                                        };

                                        // Sends the Approved status with IsFromWorkProcess set.
                                        // The returned result is ignored, so an item whose
                                        // approval fails without throwing is still logged as
                                        // processed.
                                        _ = aprove.ExecuteOperation(new SaveBulkApprovalReq
                                        {
                                            BulkApprovalMasterId = item.BulkApprovalMasterId.Value,
                                            BulkStatus = (int)Common.Constants.PipelineStatus.Approved, //Approved
                                            IsFromWorkProcess = true
                                        });

                                        logString.AppendLine($"--- End Approving Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");
                                    }
                                    logString.AppendLine($"--- End Processing Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");
                                }
                            }
                        }
                        hasDone = false;
                    }

                    logString.AppendLine($"--- Start Delay: Date {DateTime.Now}");
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                    logString.AppendLine($"--- End Delay: Date {DateTime.Now}");

                    // This loop's passes go to the BulkApproval log category. The buffer is
                    // flushed after the delay and then cleared.
                    LogManager.LogMessage(logString, "BulkApproval");
                    logString.Clear();
                }
                catch (ThreadAbortException ex)
                {
                    // Returning ends this loop permanently, because Init sees _approvalTask as
                    // non-null and will not start it again.
                    LogManager.LogException("Bulk Merchant Worker Process Exception", ex);
                    logString.AppendLine($"--- Exception: {ex.Message} Date {DateTime.Now}");
                    LogManager.LogMessage(logString, "BulkApproval");
                    logString.Clear();
                    hasDone = false;
                    return;
                }
                catch (Exception ex)
                {
                    // An exception from any item ends the current pass. After ten seconds the next
                    // pass re-reads the window and fetches the queue again.
                    LogManager.LogException("Bulk Merchant Worker Process Exception", ex);
                    logString.AppendLine($"--- Exception: {ex.Message} Date {DateTime.Now}");
                    LogManager.LogMessage(logString, "BulkApproval");
                    logString.Clear();
                    hasDone = false;
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                }
            }
        }

        /// <summary>
        /// Runs without reading the hour window, so it fetches and approves queued edit items on
        /// every pass, around the clock, once a minute.
        /// </summary>
        private static void StartEditMerchant()
        {
            var logString = new StringBuilder();
            var hasDone = false;

            logString.AppendLine($"--- Init Start: Date {DateTime.Now}");

            while (true)
            {
                try
                {
                    // Without an hour check, this condition is the only gate before fetching.
                    if (!hasDone)
                    {
                        logString.AppendLine($"--- Start Fetching InQueued Bulks: Date {DateTime.Now}");
                        hasDone = true;
                        // Passes true as the first argument, unlike the two windowed loops, and
                        // keeps only rows with an approval master id.
                        var items = BulkActionsDBHelper.GetInQueuedBulkActions(true, 1);
                        logString.AppendLine($"--- End Fetching InQueued Bulks: Date {DateTime.Now}");
                        if (items.Any(x => x.BulkApprovalMasterId != null))
                        {
                            foreach (var item in items.Where(x => x.BulkApprovalMasterId != null))
                            {
                                logString.AppendLine($"--- Start Processing Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");
                                if (item.BulkApprovalMasterId != null)
                                {
                                    logString.AppendLine($"--- Start Approving Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");

                                    var aprove = new SaveBulkApprovalPipeline
                                    {
                                        IsBackgroundTask = true,
                                        AllowAnonymous = true
                                    };

                                    // Uses the same approval request as the merchant loop:
                                    // Approved status, IsFromWorkProcess set, result discarded.
                                    _ = aprove.ExecuteOperation(new SaveBulkApprovalReq
                                    {
                                        BulkApprovalMasterId = item.BulkApprovalMasterId.Value,
                                        BulkStatus = (int)Common.Constants.PipelineStatus.Approved, //Approved
                                        IsFromWorkProcess = true
                                    });

                                    logString.AppendLine($"--- End Approving Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");
                                }
                                logString.AppendLine($"--- End Processing Bulk: Id {item.BulkApprovalMasterId} Date {DateTime.Now}");
                            }
                        }
                        hasDone = false;
                    }

                    logString.AppendLine($"--- Start Delay: Date {DateTime.Now}");
                    // The one-minute sleep is the only thing spacing out passes in this loop.
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                    logString.AppendLine($"--- End Delay: Date {DateTime.Now}");

                    // Output goes to the BulkEditApproval category, so each loop's log entries can
                    // be read separately.
                    LogManager.LogMessage(logString, "BulkEditApproval");
                    logString.Clear();
                }
                catch (ThreadAbortException ex)
                {
                    // Ends this loop; _editApprovalTask stays set, so Init will not start another
                    // copy.
                    LogManager.LogException("Bulk Edit Merchant Worker Process Exception", ex);
                    logString.AppendLine($"--- Exception: {ex.Message} Date {DateTime.Now}");
                    LogManager.LogMessage(logString, "BulkEditApproval");
                    logString.Clear();
                    hasDone = false;
                    return;
                }
                catch (Exception ex)
                {
                    // Logs the failure, clears the buffer and pauses ten seconds before the next
                    // pass fetches the queue again from the start.
                    LogManager.LogException("Bulk Edit Merchant Worker Process Exception", ex);
                    logString.AppendLine($"--- Exception: {ex.Message} Date {DateTime.Now}");
                    LogManager.LogMessage(logString, "BulkEditApproval");
                    logString.Clear();
                    hasDone = false;
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                }
            }
        }
    }
}
