/*
 * Creates a bulk approval batch from a list of approval pipeline ids. BeforeExecute checks the
 * daily approval limit, builds a de-duplicated ApprovalsList and rejects the request if any id is
 * not waiting, recording failure in notValidRequest. Execute does nothing when that flag is set.
 * Otherwise it saves a master record; for approvals it also saves a bulk action and marks the
 * pipelines Claimed. It then spreads the saving of one detail row per id over a configured number
 * of tasks that drain a shared queue. Execute needs ApprovalsList to have been filled by
 * BeforeExecute on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;

using System.Threading.Tasks;
using System.Collections.Concurrent;

using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;

using Common.Exceptions;
using SOLRANEX.DBHelper;
using Common.Constants;
using Common.DbPropertyLayer;
using BulkActionStatus = Common.Constants.BulkActionsStatus;


namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// Binds the generic operation to its concrete request and response messages.
    /// </summary>
    public class SaveBulkApprovalMasterDetails : SaveBulkApprovalMasterDetails<SaveBulkApprovalMasterDetailsReq, SaveBulkApprovalMasterDetailsRes> { }

    public class SaveBulkApprovalMasterDetails<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkApprovalMasterDetailsReq, new()
        where R : SaveBulkApprovalMasterDetailsRes, new()
    {
        private long bankId = 0;

        /// <summary>
        /// Built in BeforeExecute with one entry per distinct id; Execute reads it for the Claimed
        /// update and to seed the save queue.
        /// </summary>
        private List<BulkApprovalDetails> ApprovalsList { get; set; }

        /// <summary>
        /// Reassigned by the save tasks when a detail save fails or the queue is drained; holds the
        /// last master reloaded from the database.
        /// </summary>
        private BulkApprovalMaster bulkApprovalMaster { get; set; }

        /// <summary>
        /// Static, so one mutex is shared by every instance of this operation; each task holds it
        /// only around a single dequeue.
        /// </summary>
        private static Mutex mut = new Mutex();
        private static object _lock = new object();

        /// <summary>
        /// Set by any failing check in BeforeExecute, and once true Execute skips all saving. Each
        /// check that fails replaces Errors with a new list, so the message of the last failing
        /// check is the one returned.
        /// </summary>
        private bool notValidRequest = false;

        private BankConfiguration bankConfiguration;
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // The limit applies only to approvals run immediately; queued requests and other
            // action types skip it.
            if (!requestParameter.IsQueued && requestParameter.BulkApprovalStatus == (int)BulkApprovalTypeAction.Approved)
            {
                Int32 maxDailyLimit = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue
                    (ConfParameterConstants.DailyLimitEditMerchant, profile.BankId));

                Int32 todayMerchantCount = ApprovalPipelineDBHelper.GetApprovalPipelineCount
                    (profile.BankId.Value, (int)ApprovalOperationTypes.Execute, (int)ApprovalSourceTypes.MerchantManagement, DateTime.Today);

                // The count includes duplicate ids, because it uses ApprovalIds before
                // de-duplication. Example: limit 100 with 95 executed today: 5 ids gives 100 and
                // passes, while 6 ids gives 101 and is rejected.
                if (maxDailyLimit < todayMerchantCount + requestParameter.ApprovalIds.Count)
                {
                    notValidRequest = true;
                    responseParameter.Success = SuccessEnum.No;

                    responseParameter.Errors = new List<string>
                    {
                        MwServerConstants.ReachedMaximumOfDailyLimitEditMerchant
                    };
                }
            }
            //Fill ApprovalsList
            try
            {
                ApprovalsList = new List<BulkApprovalDetails>();

                foreach (var approvalId in requestParameter.ApprovalIds)
                {
                    // Ids already added are skipped, so [5, 5, 7] yields two entries. An id that
                    // Convert.ToDecimal cannot convert throws, and the catch below handles it.
                    if (ApprovalsList.FindIndex(s => s.ApprovalId == Convert.ToDecimal(approvalId)) == -1)
                    {
                        BulkApprovalDetails bulkApprovalDetails = new BulkApprovalDetails()
                        {
                            ApprovalId = Convert.ToDecimal(approvalId),
                            CreateDate = DateTime.Now
                        };
                        ApprovalsList.Add(bulkApprovalDetails);
                    }
                }
            }
            catch (Exception)
            {
                // Entries added before the failing id stay in ApprovalsList, and the not-waiting
                // check below still runs on them.
                notValidRequest = true;
                responseParameter.Success = SuccessEnum.No;

                responseParameter.Errors = new List<string>
                    {
                        MwServerConstants.InvalidRequest
                    };
            }


            // ## Check IDs are Not Waiting return Error
            DataTable ApprovalIdDT = new DataTable("MerchantIDList");
            // The helper is given a table with one long ID column; Execute builds the same shape
            // again for the Claimed update.
            ApprovalIdDT.Columns.Add("ID", typeof(long));
            foreach (BulkApprovalDetails detail in ApprovalsList)
            {
                ApprovalIdDT.Rows.Add(detail.ApprovalId);
            }
            // When the helper reports true, the whole request is rejected, not only the ids
            // concerned.
            bool isAnyNotWaiting = ApprovalPipelineDBHelper.IsApprovalPipelineNotWaiting(ApprovalIdDT);
            if (isAnyNotWaiting)
            {
                notValidRequest = true;
                responseParameter.Success = SuccessEnum.No;

                responseParameter.Errors = new List<string>
                    {
                        MwServerConstants.OnlyWaitingApprovalPipelineCanSelect
                    };
            }
        }


        protected override void Execute(T requestParameter, R responseParameter)
        {
            // All database writes below happen only when every BeforeExecute check passed.
            if (!notValidRequest)
            {
                BulkApprovalMaster newBulkApprovalMaster = new BulkApprovalMaster()
                {
                    Status = (int)BulkApprovalMasterStatus.New,
                    UserId = requestParameter.CurrentUserId.GetValueOrDefault(),
                    CreateDate = DateTime.Now,
                    ApprovalsCount = requestParameter.ApprovalCount,
                    ActionTypeId = requestParameter.BulkApprovalStatus
                };

                // The returned id is used as the batch key. A value of 0 or less counts as not
                // saved and throws before any detail row is written.
                long bulkApprovalMasterId = BulkApprovalMasterDBHelper.SaveBulkApprovalMaster(newBulkApprovalMaster);

                if (bulkApprovalMasterId > 0)
                {
                    responseParameter.BulkApprovalMasterId = bulkApprovalMasterId;
                    // TicketId is given the same value as the master id.
                    responseParameter.TicketId = bulkApprovalMasterId;
                    responseParameter.Success = SuccessEnum.Yes;

                    //## mark approval pipelines as claimed
                    if (requestParameter.BulkApprovalStatus == (int)BulkApprovalTypeAction.Approved)
                    {
                        // Only approvals get a bulk action, and OnSpot is true when the request
                        // was not queued. Rejections and other actions save just the master and
                        // the details.
                        BulkActions bulkActions = new BulkActions()
                        {
                            StatusId = (int)BulkActionStatus.New,
                            BulkApprovalMasterId = bulkApprovalMasterId,
                            CreationDate = DateTime.Now,
                            OnSpot = !requestParameter.IsQueued
                        };


                        BulkActionsDBHelper.SaveBulkActions(bulkActions);

                        DataTable ApprovalIds = new DataTable("MerchantIDList");
                        ApprovalIds.Columns.Add("ID", typeof(long));
                        foreach (BulkApprovalDetails detail in ApprovalsList)
                        {
                            ApprovalIds.Rows.Add(detail.ApprovalId);
                        }

                        // Pipelines are marked Claimed here, before any detail row is saved.
                        ApprovalPipelineDBHelper.UpdateApprovalPipelineStatus(ApprovalIds, (int)ApprovalStatus.Claimed);
                    }

                }
                else
                {
                    responseParameter.Success = SuccessEnum.No;
                    throw new SOLRANEXBusinessException("Bulk Approval not saved");
                }


                //## Saving BulkApprovalDetails [IDs]
                string ThreadCountBulkApprovalSave = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ThreadCountBulkApprovalSave);
                int taskNumbers = 0;

                if (!int.TryParse(ThreadCountBulkApprovalSave, out taskNumbers))
                {
                    throw new SOLRANEXBusinessException("ThreadCountBulkApprovalSave configuration is not valid.");
                }
                // Capped at 20 tasks: a setting of 8 gives 8 tasks, and 35 gives 20. Zero or a
                // negative value starts no tasks, so no detail rows are saved.
                taskNumbers = taskNumbers > 20 ? 20 : taskNumbers;

                // The queue is seeded from ApprovalsList. Tasks take items until it is empty, and
                // TryDequeue hands each detail to exactly one task.
                ConcurrentQueue<BulkApprovalDetails> IdsQueue = new ConcurrentQueue<BulkApprovalDetails>(ApprovalsList);
                List<Task> tasks = new List<Task>();

                for (int i = 0; i < taskNumbers; i++)
                {
                    // Each task start is preceded by a 10 ms pause, so 20 tasks add about 200 ms
                    // before WaitAll.
                    Thread.Sleep(10);
                    tasks.Add(
                        Task.Run(() =>
                        {
                            // Other tasks may take the last items between this check and the
                            // dequeue. In that case fetched is false and the loop checks again.
                            while (!IdsQueue.IsEmpty)
                            {
                                mut.WaitOne();
                                BulkApprovalDetails bulkApprovalDetail;
                                bool fetched = IdsQueue.TryDequeue(out bulkApprovalDetail);
                                mut.ReleaseMutex();

                                if (fetched)
                                {
                                    try
                                    {
                                        string InsertionMessage = string.Empty;
                                        StringBuilder optionalPropertiesJson = new StringBuilder();



                                        bulkApprovalDetail.CreateDate = DateTime.Now;
                                        bulkApprovalDetail.BulkApprovalMasterId = bulkApprovalMasterId;
                                        // Each detail row is written with Saving status and linked
                                        // to the master id created in this run.
                                        bulkApprovalDetail.RecordStatus = (int)BulkApprovalDetailsStatus.Saving;
                                        BulkApprovalDetailsDBHelper.SaveBulkApprovalDetails(bulkApprovalDetail);

                                        optionalPropertiesJson = new StringBuilder();
                                        InsertionMessage = string.Empty;


                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed detail save marks the whole master as Error and
                                        // logs the exception. The task then carries on with the
                                        // next id.
                                        bulkApprovalMaster = BulkApprovalMasterDBHelper.GetBulkApprovalMaster(bulkApprovalMasterId);
                                        bulkApprovalMaster.Status = (int)BulkApprovalMasterStatus.Error;
                                        bulkApprovalMaster.UpdateDate = DateTime.Now;
                                        BulkApprovalMasterDBHelper.SaveBulkApprovalMaster(bulkApprovalMaster);
                                        LogManager.LogException(ex, 0);
                                    }


                                    // After the queue is drained, the master is reloaded. If it is
                                    // missing, the exception thrown inside the task is rethrown by
                                    // Task.WaitAll wrapped in an AggregateException.
                                    if (IdsQueue.Count == 0)
                                    {
                                        bulkApprovalMaster = BulkApprovalMasterDBHelper.GetBulkApprovalMaster(bulkApprovalMasterId);

                                        if (bulkApprovalMaster == null)
                                        {
                                            throw new SOLRANEXBusinessException("Could Not Find Bulk Approval Master File");
                                        }
                                    }
                                }
                            }
                        })
                    );
                }
                // Blocks until every task has finished, so Execute returns only after all queued
                // details were attempted.
                Task.WaitAll(tasks.ToArray());
            }
        }
    }
}
