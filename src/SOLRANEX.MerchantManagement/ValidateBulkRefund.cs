/*
 * Validates an uploaded bulk refund file for a bank. ValidateRequest parses the Refund JSON array
 * into BulkRefundDetails rows, and Execute saves a BulkRefundMaster record and returns its id as
 * the ticket. Execute then checks the rows on background tasks and returns without waiting for
 * them. Worker tasks take rows from a shared queue, check each row's reference, reason and amount,
 * and save the row with its status and message. The worker that finishes the last row sets the
 * master status from shared counters and flags. ValidateRequest must run before Execute, because
 * Execute reads the lists it fills.
 */
using AutoMapper;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SOLRANEX.MerchantManagement
{
    /// <summary>
    /// Binds the generic refund validation to the concrete request and response messages.
    /// </summary>
    public class ValidateBulkRefund : ValidateBulkRefund<ValidateBulkRefundReq, ValidateBulkRefundRes>
    {
        public ValidateBulkRefund()
            : base()
        {
        }
    }
    public class ValidateBulkRefund<T, R> : TransformOperationBase<T, R>
        where T : ValidateBulkRefundReq, new()
        where R : ValidateBulkRefundRes, new()
    {
        /// <summary>
        /// Both lists hold the same row objects: this one seeds the work queue and gives the row
        /// total that marks completion.
        /// </summary>
        private List<BulkRefundDetails> _RefundList { get; set; }
        /// <summary>
        /// Searched for duplicate SystemReference values across the whole file.
        /// </summary>
        private List<BulkRefundDetails> _list { get; set; }
        private List<Merchant> _merchantList { get; set; }
        protected override void ValidateRequest(T requestParameter)
        {
            serviceLogs.AppendLine($"--- Start ValidateRequest BulkRefund Count:{requestParameter.Count} - Date {DateTime.Now}");
            // FileName, FilePath and the Refund JSON are all required, and BankId must be
            // positive.
            if (string.IsNullOrWhiteSpace(requestParameter.FileName)
                || string.IsNullOrWhiteSpace(requestParameter.FilePath)
                || string.IsNullOrWhiteSpace(requestParameter.Refund)
                || requestParameter.BankId <= 0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
            try
            {
                serviceLogs.AppendLine($"--- Start Deserialize BulkMerchant Count:{requestParameter.Count} - Date {DateTime.Now}");
                // Refund must be a JSON array of objects; each object needs SystemReference,
                // TransactionAmount and RefundReason keys.
                DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(List<Dictionary<string, object>>));
                var ReqxAsObject = js.ReadObject(new MemoryStream(UTF8Encoding.UTF8.GetBytes(requestParameter.Refund)));
                var myDict = (List<Dictionary<string, Object>>)ReqxAsObject;
                _RefundList = new List<BulkRefundDetails>();
                _list = new List<BulkRefundDetails>();
                int rownum = 0;
                // A missing key or a null value throws inside this loop, and the catch below turns
                // that into InvalidRequest. RowNum counts from 1 in file order.
                foreach (var item in myDict)
                {
                    rownum++;
                    BulkRefundDetails ext = new BulkRefundDetails()
                    {
                        SystemReference = item["SystemReference"].ToString(),
                        TransactionAmount = item["TransactionAmount"].ToString(),
                        RefundReason = item["RefundReason"].ToString(),
                        RowNum = rownum
                    };
                    _RefundList.Add(ext);
                    _list.Add(ext);
                }
                serviceLogs.AppendLine($"--- End Deserialize and Add Refund to List BulkRefund Count:{requestParameter.Count} - Date {DateTime.Now}");

            }
            catch (Exception)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
            serviceLogs.AppendLine($"--- End ValidateRequest BulkRefund Count:{requestParameter.Count} - Date {DateTime.Now}");

        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The default currency of the bank sets how many decimal places an amount may have.
            decimalFraction = CurrencyManagement.GetDecimalFraction(Convert.ToInt32(SysConfigurationManager.GetDefaultCurrency(requestParameter.BankId).ParamValue));
            serviceLogs.AppendLine($"--- Start Execute BulkRefund Count:{requestParameter.Count} - Date {DateTime.Now}");
            serviceLogs.AppendLine($"--- Start SaveBulkRefundMaster DB Count:{requestParameter.Count} - Date {DateTime.Now}");
            // The master record starts as New and later gets its final status from the worker that
            // processes the last row.
            long bulkRefundMasterId = BulkRefundMasterDBHelper.SaveBulkRefundMaster(new BulkRefundMaster() { Status = (int)BulkRefundMasterStatus.New, FileName = requestParameter.FileName, FilePath = requestParameter.FilePath, UserId = requestParameter.CurrentUserId.GetValueOrDefault(), CreateDate = DateTime.Now, BankId = requestParameter.BankId, Count = requestParameter.Count });
            serviceLogs.AppendLine($"--- End SaveBulkRefundMaster DB Count:{requestParameter.Count} - BulkRefundMasterId {bulkRefundMasterId}- Date {DateTime.Now}");

            if (bulkRefundMasterId > 0)
            {
                bankId = requestParameter.BankId;
                responseParameter.TicketId = bulkRefundMasterId;
                responseParameter.Success = SuccessEnum.Success;
            }
            else
            {
                responseParameter.Success = SuccessEnum.Failure;
                throw new SOLRANEXBusinessException("File not saved");
            }
            // This task is not awaited, so the response goes back with the ticket id while the
            // rows are still being checked.
            Task.Run(() =>
            {
                serviceLogs.AppendLine($"--- Start ValidateFileContent - BulkMerchantMasterId {bulkRefundMasterId}- Date {DateTime.Now}");
                bool isPartialyValid = false;
                int countValid = 0;
                int countProcessed = 0;
                string Configuration = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ThreadCountBulkRefundValidation);
                int threadCount = 0;
                if (!Int32.TryParse(Configuration, out threadCount))
                {
                    throw new SOLRANEXBusinessException("ThreadCountBulkRefundValidation configuration is not valid.");
                }
                // The worker count is capped at 20; for example, a configured 50 starts 20
                // workers.
                threadCount = threadCount > 20 ? 20 : threadCount;

                ConcurrentQueue<BulkRefundDetails> Qs = new ConcurrentQueue<BulkRefundDetails>(_RefundList);
                List<Task> tasks = new List<Task>();
                for (int i = 0; i < threadCount; i++)
                {
                    Thread.Sleep(10);
                    tasks.Add(Task.Run(() =>
                    {
                        while (!Qs.IsEmpty)
                        {
                            // The dequeue runs under a static mutex, which all instances of this
                            // class share.
                            mut.WaitOne();// this will wait until the acquire signal and lock the below code
                            bool isDequeued = Qs.TryDequeue(out BulkRefundDetails bd);
                            mut.ReleaseMutex();
                            if (isDequeued)
                            {
                                try
                                {
                                    {
                                        var file = string.Empty;
                                        StringBuilder rowMessage = new StringBuilder();
                                        bd.CreateDate = DateTime.Now;
                                        bd.BulkRefundMasterId = bulkRefundMasterId;
                                        // rowMessage is still empty here, so Message starts empty
                                        // and the branch below depends on Status.
                                        bd.Message = rowMessage.ToString();
                                        bool isRowValid;
                                        ValidateUploadedRefund(bd, rowMessage, out isRowValid);
                                        // An invalid row gets status 1 rather than a named status
                                        // value.
                                        bd.Status = string.IsNullOrWhiteSpace(rowMessage.ToString()) ? (int)BulkRefundMasterStatus.Valid : 1;
                                        if (string.IsNullOrWhiteSpace(bd.Message) && bd.Status == (int)BulkRefundMasterStatus.Valid)
                                        {
                                            Interlocked.Increment(ref countValid);
                                            isPartialyValid = true;
                                            bd.Message = "Vaild";
                                        }
                                        else
                                        {
                                            // The shared flag takes the row result; because every
                                            // failed check clears isRowValid, any invalid row
                                            // leaves the flag false.
                                            isFileValid = isRowValid;
                                            bd.Message = rowMessage.ToString();
                                        }
                                        BulkRefundDetailsDBHelper.SaveBulkRefundDetails(bd);
                                        rowMessage = new StringBuilder();
                                        file = string.Empty;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A row that throws marks the master Failed and is saved with
                                    // the exception text. It still counts toward countProcessed,
                                    // so the completion step below still runs and sets the final
                                    // master status.
                                    var row = BulkRefundMasterDBHelper.GetBulkRefundMaster(bulkRefundMasterId);
                                    isFileValid = false;
                                    row.Status = (int)BulkRefundMasterStatus.Failed;
                                    row.UpdateDate = DateTime.Now;
                                    BulkRefundMasterDBHelper.SaveBulkRefundMaster(row);
                                    bd.Status = 1;
                                    bd.Message = ex.Message;
                                    BulkRefundDetailsDBHelper.SaveBulkRefundDetails(bd);
                                    LogManager.LogException(ex, 0, null);
                                }
                                // Only the increment that reaches the row total runs the
                                // completion step, so it runs once per file.
                                if (Interlocked.Increment(ref countProcessed) == _RefundList.Count)
                                {
                                    BulkRefundMaster row = BulkRefundMasterDBHelper.GetBulkRefundMaster(bulkRefundMasterId);
                                    if (row == null)
                                    {
                                        throw new SOLRANEXBusinessException("Colud Not Found Bulk Refund Master File");
                                    }
                                    else
                                    {
                                        // All rows valid gives Valid. Some valid rows with
                                        // countValid different from the master Count gives
                                        // PartialInvalid, and anything else gives Invalid. For
                                        // example, with 10 rows of which 7 are valid, the result
                                        // is PartialInvalid.
                                        row.Status = isFileValid ? (int)BulkRefundMasterStatus.Valid : (isPartialyValid && countValid != row.Count) ? (int)BulkRefundMasterStatus.PartialInvalid : (int)BulkRefundMasterStatus.Invalid;
                                        row.UpdateDate = DateTime.Now;
                                        BulkRefundMasterDBHelper.SaveBulkRefundMaster(row);
                                    }
                                }
                            }
                        }
                    }));
                }
                serviceLogs.AppendLine($"--- End ValidateFileContent - BulkRefundMasterId {bulkRefundMasterId}- Date {DateTime.Now}");
                // The accumulated service log is written only after every worker has finished.
                Task.WaitAll(tasks.ToArray());
                LogManager.LogMessage(serviceLogs, "ValidateBulkRefund");

            });
        }

        /// <summary>
        /// Resets the row result to valid and delegates; each failing check appends its own
        /// sentence to rowMessage.
        /// </summary>
        void ValidateUploadedRefund(BulkRefundDetails item, StringBuilder rowMessage, out bool isRowValid)
        {
            var message = string.Empty;
            isRowValid = true;
            ValidateRefundData(item, rowMessage, ref isRowValid);
        }

        void ValidateRefundData(BulkRefundDetails item, StringBuilder rowMessage, ref bool isRowValid)
        { 
            long refernceId;

            // A blank or non-numeric reference skips the duplicate and transaction lookups.
            if (string.IsNullOrWhiteSpace(item.SystemReference) || !long.TryParse(item.SystemReference, out refernceId))
            {
                rowMessage.Append("System Reference not valid.");
                isRowValid = false;
            }
            else//duplicated in same file
            {
                // The row itself is in _list, so a count above 1 means another row shares the
                // reference, and every copy is flagged.
                int countDuplicated = _list.Where(s => s.SystemReference == item.SystemReference).Count();
                if (countDuplicated > 1)
                {
                    rowMessage.Append("System Reference already exist in the same file");
                    isRowValid = false;
                }
                var transaction = TransactionDBHelper.GetTransaction(Convert.ToInt64(item.SystemReference));
                // The reference must match a stored transaction whose ResponseCode is 0; a missing
                // transaction or a null code fails.
                if (transaction?.ResponseCode == null || transaction?.ResponseCode != 0)
                {
                    rowMessage.Append("System Reference not valid.");
                    isRowValid = false;
                }
                else
                {
                    var merchant = MerchantDBHelper.GetMerchant((long)transaction.MerchantRefId, false);
                    // The transaction's merchant must belong to the bank set in Execute.
                    if (merchant == null || merchant.BankId != bankId)
                    {
                        rowMessage.Append("System Reference not valid.");
                        isRowValid = false;
                    }
                }
            }
            // The reason is required and may be at most 250 characters.
            if (string.IsNullOrWhiteSpace(item.RefundReason) || (!string.IsNullOrWhiteSpace(item.RefundReason) && item.RefundReason.Length > 250))
            {
                rowMessage.Append("Refund Reason not valid.");
                isRowValid = false;
            }

            decimal amount;
            // The amount must be positive and have at most 13 digits once rounded to a whole
            // number. For example, 9999999999999.6 formats as 10000000000000, which has 14 digits,
            // so it fails.
            if (!decimal.TryParse(item.TransactionAmount, out amount) || amount <= 0 || amount.ToString("0").Length > 13 || !CheckNumberofFractions(amount))
            {
                rowMessage.Append("Transaction Amount is Not Valid.");
                isRowValid = false;
            }
        }

        /// <summary>
        /// Splits the amount's text on '.' and compares the digits after it with decimalFraction.
        /// Parsing keeps trailing zeros, so with 2 places "10.50" passes while "10.500" has three
        /// fraction digits and fails.
        /// </summary>
        bool CheckNumberofFractions(decimal txnAmnt)
        {
            var res = txnAmnt.ToString().Split('.');
            if (res.Length > 1)
            {
                var fraction = res[1];
                if (fraction.Length > decimalFraction)
                    return false;
            }
            return true;
        }
        private static Mutex mut = new Mutex();
        private static Object _lock = new Object();
        /// <summary>
        /// Starts true and is cleared by any invalid row or by a row that throws.
        /// </summary>
        bool isFileValid = true;
        /// <summary>
        /// Stays null until Execute sets it from the request.
        /// </summary>
        long? bankId = null;
        /// <summary>
        /// The default of 2 places is replaced in Execute by the bank currency's value.
        /// </summary>
        int decimalFraction = 2;
        StringBuilder serviceLogs = new StringBuilder();
    }
}
