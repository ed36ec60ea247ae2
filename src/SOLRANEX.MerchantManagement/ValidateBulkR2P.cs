/*
 * Registers an uploaded bulk request-to-pay file for one merchant and checks its rows in the
 * background. ValidateRequest turns the JSON rows into BulkR2PDetails in _R2PList. Execute saves a
 * BulkR2PMaster, returns its id, and then starts up to 20 worker tasks that share one queue of
 * rows. Each worker validates a row through ValidateUploadedR2P and ValidateR2PData and saves it,
 * and the worker that handles the last row writes the master's final status. The merchant, its
 * wallet account and a cache of looked-up terminals are fields shared by all workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Framework.Core;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Common.Message;
using fx = Framework.Manager;
using Framework.Definitions;
using Framework.Manager;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;
using COL = Common.Constants;
using CL = Framework.Manager.CacheLookup;
using Common.DbPropertyLayer;
using Common.Exceptions;
using MR = Common.Message.MerchantMessages;
using SOLRANEX.DBHelper;
using SOLRANEX.TransactionsAdapter;
using Common.Constants;

namespace SOLRANEX.MerchantManagement
{
    public class ValidateBulkR2P<T, R> : TransformOperationBase<T, R> where T : MR.ValidateBulkR2PReq, new()
      where R : MR.ValidateBulkR2PRes, new()
    {
        /// <summary>
        /// Written by the request thread, the background task and the workers, and sent to the log
        /// once after every worker has finished.
        /// </summary>
        private StringBuilder serviceLogs = new StringBuilder();
        /// <summary>
        /// Copied from the request in ValidateRequest and stamped on every saved row.
        /// </summary>
        int merchantRefId = 0;
        /// <summary>
        /// Starts true, and any worker whose row fails sets it to false, so a single invalid row
        /// keeps the file from File_Valid.
        /// </summary>
        bool isFileValid = true;
        /// <summary>
        /// The merchant and its wallet account are loaded once in the background task before any
        /// worker starts; after that ValidateR2PData only reads them.
        /// </summary>
        Merchant merchant;
        /// <summary>
        /// Cache of terminals already fetched, shared across workers. Every access is made under a
        /// lock on the list itself, so later rows with the same terminal label can reuse an earlier
        /// lookup.
        /// </summary>
        List<TerminalR2P> terminalList = new List<TerminalR2P>();
        WalletAccountR2P walletAccount;

        private List<BulkR2PDetails> _R2PList
        {
            get;
            set;
        }
        private BulkR2PMaster bulkR2PMaster { get; set; }


        #region Methods

        protected override void ValidateRequest(T requestParameter)
        {
            serviceLogs.AppendLine("--- Start ValidateRequest BulkR2P Count:" + requestParameter.R2PCount + " - Date " + DateTime.Now);
            // File name, path, JSON and a positive merchant id are all required, and a missing one
            // fails before any parsing.
            if (String.IsNullOrWhiteSpace(requestParameter.FileName)
                || String.IsNullOrWhiteSpace(requestParameter.FilePath)
                || String.IsNullOrWhiteSpace(requestParameter.R2P)
                || requestParameter.MerchantRefId <= 0
                )
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
            try
            {
                serviceLogs.AppendLine("--- Start Deserialize BulkMerchant Count:" + requestParameter.R2PCount + " - Date " + DateTime.Now);

                var jsonSerializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<Dictionary<string, object>>));
                var obj = jsonSerializer.ReadObject(new System.IO.MemoryStream(Encoding.UTF8.GetBytes(requestParameter.R2P)));
                var result = (List<Dictionary<string, object>>)obj;
                _R2PList = new List<BulkR2PDetails>();
                int i = 0;
                foreach (var item in result)
                {
                    i++;
                    // Each row reads all twelve keys through the indexer, so a missing key or a
                    // JSON null value throws, and the catch below turns the whole request into
                    // InvalidRequest. RowNum counts from 1 in input order.
                    _R2PList.Add(new BulkR2PDetails()
                    {
                        ReceiverId = item["ReceiverId"].ToString(),
                        TransactionAmount = item["TransactionAmount"].ToString(),
                        TipsEnabled = item["TipsEnabled"].ToString(),
                        FixedConvenienceFees = item["FixedConvenienceFees"].ToString(),
                        PercentageConvenienceFees = item["PercentageConvenienceFees"].ToString(),
                        BillNumber = item["BillNumber"].ToString(),
                        MobileNumber = item["MobileNumber"].ToString(),
                        LoyaltyNumber = item["LoyaltyNumber"].ToString(),
                        CustomerLabel = item["CustomerLabel"].ToString(),
                        TerminalLabel = item["TerminalLabel"].ToString(),
                        PurposeOfTransaction = item["PurposeOfTransaction"].ToString(),
                        TransactionReference = item["TransactionReference"].ToString(),
                        RowNum = i
                    });
                }
                serviceLogs.AppendLine("--- End Deserialize and Add R2P to List BulkR2P Count:" + requestParameter.R2PCount + " - Date " + DateTime.Now);

            }
            catch (Exception ex)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
            this.merchantRefId = requestParameter.MerchantRefId;

            serviceLogs.AppendLine("--- End ValidateRequest BulkR2P Count:" + requestParameter.R2PCount + " - Date " + DateTime.Now);
        }
        /// <summary>
        /// Static, so every instance of this closed type takes the same mutex around each dequeue,
        /// across concurrent uploads too.
        /// </summary>
        private static Mutex mut = new Mutex();
        static object _lock = new object();

        protected override void Execute(T requestParameter, R responseParameter)
        {
            serviceLogs.AppendLine("--- Start Execute BulkR2P Count:" + requestParameter.R2PCount + " - Date " + DateTime.Now);

            serviceLogs.AppendLine("--- Start SaveBulkR2PMaster DB Count:" + requestParameter.R2PCount + " - Date " + DateTime.Now);
            // The master starts as File_Valid with R2PCount taken from the request, not from the
            // number of parsed rows. The final status below is compared against this stored count.
            long bulkR2PMasterId = BulkR2PMasterDBHelper.SaveBulkR2PMaster(new BulkR2PMaster()
            {
                Status = (int)MerchantManagementStatus.File_Valid,
                FileName = requestParameter.FileName,
                FilePath = requestParameter.FilePath,
                UserId = requestParameter.CurrentUserId.GetValueOrDefault(),
                CreateDate = DateTime.Now,
                MerchantRefId = requestParameter.MerchantRefId,
                R2PCount = requestParameter.R2PCount
            });

            serviceLogs.AppendLine("--- End SaveBulkR2PMaster DB Count:" + requestParameter.R2PCount + " - BulkR2PMasterId " + bulkR2PMasterId + "- Date " + DateTime.Now);
            // An id of zero or less means the save failed. The response is then marked Error and
            // the exception stops before any row work is queued.
            if (bulkR2PMasterId > 0)
            {
                responseParameter.TicketId = bulkR2PMasterId;
                responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
            }
            else
            {
                responseParameter.Success = Framework.Definitions.SuccessEnum.Error;
                throw new SOLRANEXBusinessException("File not saved");
            }
            // Not awaited: the caller gets the ticket id at once while the rows are checked and
            // saved in the background.
            Task.Run(() =>
            {
                serviceLogs.AppendLine("--- Start ValidateFileContent - BulkMerchantMasterId " + bulkR2PMasterId + "- Date " + DateTime.Now);
                bool isPartialyValid = false;
                int countValid = 0;
                int processedCount = 0;
                // The worker count comes from configuration. Text that is not an integer throws
                // inside this background task, so no row is validated and the master keeps the
                // File_Valid status written above.
                string threadCount = SysConfigurationManager.GetConfParameterValue(COL.ConfParameterConstants.ThreadCountBulkR2PValidation);
                int tCount = 0;
                if (!int.TryParse(threadCount, out tCount))
                {
                    throw new SOLRANEXBusinessException("ThreadCountBulkR2PValidation configuration is not valid.");
                }
                merchant = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefId, false);
                if (merchant != null)
                    walletAccount = WalletAccountDBHelper.GetWalletAccountMobileNumberById(merchant.WalletAccountId.GetValueOrDefault());
                // Capped at 20 workers, so a setting of 50 starts 20. A value of zero or less
                // starts none, so no row is saved and no final status is written.
                tCount = (tCount > 20) ? 20 : tCount;
                // All workers pull from this one queue, so each row is handled by exactly one
                // worker.
                ConcurrentQueue<BulkR2PDetails> q = new ConcurrentQueue<BulkR2PDetails>(_R2PList);
                var taskList = new List<Task>();
                for (int i = 0; i < tCount; i++)
                {
                    // Each worker is queued at least 10 ms after the previous one.
                    Thread.Sleep(10);
                    taskList.Add(Task.Run(() =>
                    {
                        // IsEmpty can be false when another worker then takes the last row first.
                        // TryDequeue fails in that case and the loop checks again.
                        while (!q.IsEmpty)
                        {
                            mut.WaitOne();// enter safe block
                            bool dequeued = q.TryDequeue(out BulkR2PDetails item);
                            mut.ReleaseMutex();// leave safe block
                            if (dequeued)
                            {
                                try
                                {
                                    string receStringId = String.Empty;
                                    StringBuilder sb = new StringBuilder();
                                    item.MerchantRefId = requestParameter.MerchantRefId;
                                    bool isRowValid;
                                    ValidateUploadedR2P(item, sb, out isRowValid);
                                    item.ReceiverId = item.ReceiverId;
                                    item.CreateDate =DateTime.Now;
                                    item.BulkR2PMasterId = bulkR2PMasterId;
                                    item.MerchantRefId = this.merchantRefId;
                                    item.ValidationMessage = sb.ToString();
                                    // A row is Valid exactly when ValidateR2PData appended no
                                    // message.
                                    item.RecordStatus = (string.IsNullOrWhiteSpace(sb.ToString())) ?
                    (int)MerchantManagementRecordStatus.Valid : (int)MerchantManagementRecordStatus.Invalid;

                                    // Valid rows are counted atomically and their empty message is
                                    // replaced by a fixed marker text. Any other row sets
                                    // isFileValid from isRowValid, which is false here because
                                    // ValidateR2PData clears it with every message it appends.
                                    if (string.IsNullOrWhiteSpace(item.ValidationMessage) && item.RecordStatus == (int)MerchantManagementRecordStatus.Valid)
                                    {
                                        Interlocked.Increment(ref countValid);
                                        isPartialyValid = true;//at least valid
                                        item.ValidationMessage = "Vaild";
                                    }
                                    else
                                    {
                                        isFileValid = isRowValid;
                                    }

                                    // Every row is saved, valid or not, with its messages and
                                    // status.
                                    BulkR2PDetailsDBHelper.SaveBulkR2PDetails(item);
                                    sb = new StringBuilder();
                                    receStringId = string.Empty;

                                }
                                catch (Exception ex)
                                {
                                    // A failure on one row marks the master Error, but the worker
                                    // goes on with the next row, and this row still counts toward
                                    // processedCount below.
                                    BulkR2PMaster _bulkR2P = BulkR2PMasterDBHelper.GetBulkR2PMaster(bulkR2PMasterId);
                                    _bulkR2P.Status = (int)MerchantManagementStatus.Error;
                                    _bulkR2P.UpdateDate = DateTime.Now;
                                    BulkR2PMasterDBHelper.SaveBulkR2PMaster(_bulkR2P);
                                    LogManager.LogException(ex, 0, null);
                                }
                                // Only the worker whose increment reaches the number of parsed
                                // rows writes the final status. That happens once per file, after
                                // every row has been handled. An empty row list never reaches it.
                                if (Interlocked.Increment(ref processedCount) == _R2PList.Count)
                                {
                                    BulkR2PMaster _bulkR2P = BulkR2PMasterDBHelper.GetBulkR2PMaster(bulkR2PMasterId);
                                    if (_bulkR2P == null)
                                        throw new SOLRANEXBusinessException("Colud Not Found Bulk R2P Master File");
                                    
                                        // File_Valid when no row failed. Otherwise Partially_Valid
                                        // needs at least one valid row and a valid count different
                                        // from the stored R2PCount, and anything else is Invalid.
                                        // With R2PCount 10 and 4 valid rows the file is
                                        // Partially_Valid; with 0 valid rows it is Invalid. This
                                        // write comes after any Error write for a failing row, so
                                        // it replaces that status.
                                        _bulkR2P.Status = (isFileValid) ?
                                         (int)MerchantManagementStatus.File_Valid :
                                         (isPartialyValid && countValid != _bulkR2P.R2PCount) ? (int)MerchantManagementStatus.Partially_Valid : (int)MerchantManagementStatus.Invalid;
                                    


                                    _bulkR2P.UpdateDate = DateTime.Now;
                                    BulkR2PMasterDBHelper.SaveBulkR2PMaster(_bulkR2P);
                                }
                            }
                        }
                    }));

                }
                serviceLogs.AppendLine("--- End ValidateFileContent - BulkR2PMasterId " + bulkR2PMasterId + "- Date " + DateTime.Now);

                // The background task waits for every worker before writing the collected log
                // lines.
                Task.WaitAll(taskList.ToArray());
                LogManager.LogMessage(this.serviceLogs, "ValidateBulkR2P");

            });
        }

        /// <summary>
        /// Starts each row as valid and lets ValidateR2PData clear the flag. The messages go into
        /// rowMessage.
        /// </summary>
        private void ValidateUploadedR2P(BulkR2PDetails item, StringBuilder rowMessage, out bool isRowValid)
        {

            string receStringId = String.Empty;
            isRowValid = true;
            ValidateR2PData(item, rowMessage, ref isRowValid);

        }


        /// <summary>
        /// Runs every check even after one fails and appends each message without a separator, so a
        /// row can carry several messages. Only the wallet check and the primary-terminal check are
        /// skipped once the row is already invalid.
        /// </summary>
        void ValidateR2PData(BulkR2PDetails item, StringBuilder rowMessage, ref bool isRowValid)
        {
            // Receiver ids must be 9 to 14 characters long.
            if (string.IsNullOrWhiteSpace(item.ReceiverId) || item.ReceiverId.Length < 9 || item.ReceiverId.Length > 14)
            {
                rowMessage.Append("Receiver Id not valid.");
                isRowValid = false;
            }
            // Ids longer than 9 characters are taken as mobile numbers and must start with 0:
            // "01012345678" passes and "1012345678" fails. A 9-character id needs no leading 0.
            if (item.ReceiverId.Length > 9&&!item.ReceiverId.StartsWith("0"))
            {
                rowMessage.Append("Receiver Id as Mobile must start with 0.");
                isRowValid = false;
            }
            if (isRowValid)
            {
                // A receiver equal to the merchant's own wallet mobile number is rejected. This
                // runs only if the merchant was found and the id checks above passed.
                if (merchant != null)
                {
                    if (!string.IsNullOrWhiteSpace(walletAccount.MobileNumber) && walletAccount.MobileNumber == item.ReceiverId)
                    {
                        rowMessage.Append("Receiver Id not valid (Same account not allowed).");
                        isRowValid = false;
                    }
                }
            }
            decimal TransactionAmount = 0;
            // The amount must parse, be above zero, have at most 13 digits when rounded to a whole
            // number and have at most 2 decimal places. So 150.25 passes, while 150.255 and 0
            // fail.
            if (!decimal.TryParse(item.TransactionAmount, out TransactionAmount) || TransactionAmount <= 0 || TransactionAmount.ToString("0").Length > 13 || !CheckNumberofFractions(TransactionAmount))
            {
                rowMessage.Append("Transaction Amount is Not Valid.");
                isRowValid = false;
            }

            decimal convenienceFeesValueP = 0;
            // A blank or unparsable percentage is treated as 0 and so raises no message of its
            // own.
            decimal.TryParse(item.PercentageConvenienceFees, out convenienceFeesValueP);

            // TipsEnabled must be "true" or "false" in any letter case, and blank text fails.
            if (item.TipsEnabled.ToLower() != "true" && item.TipsEnabled.ToLower() != "false")
            {
                rowMessage.Append("Tips Enabled is Not Valid.");
                isRowValid = false;
            }
            Boolean TipsEnabled = false;
            Boolean.TryParse(item.TipsEnabled, out TipsEnabled);

            decimal ConvenienceFixedFees = 0;
            decimal.TryParse(item.FixedConvenienceFees, out ConvenienceFixedFees);
            // Fixed fees must be whole digits only when given ("5" passes, "5.5" and "-1" fail).
            // They may have at most 13 digits and must be zero when tips are enabled.
            if ((ConvenienceFixedFees > 0 && TipsEnabled) || ConvenienceFixedFees.ToString("0").Length > 13 || !string.IsNullOrWhiteSpace(item.FixedConvenienceFees) && !Regex.IsMatch(item.FixedConvenienceFees, @"^\d+$"))
            {
                rowMessage.Append("Fixed Convenience Fees is Not Valid.");
                isRowValid = false;
            }
            // A percentage above zero is not allowed with tips. It may have at most 2 decimal
            // places and at most 5 characters when rounded to a whole number.
            if ((convenienceFeesValueP > 0 && TipsEnabled)|| !CheckNumberofFractions(convenienceFeesValueP) || convenienceFeesValueP.ToString("0").Length > 5)
            {
                rowMessage.Append("Percentage Convenience Fees is Not Valid.");
                isRowValid = false;
            }

            // Fixed and percentage fees may not both be above zero. Tips combined with either one
            // is already rejected above.
            if (convenienceFeesValueP > 0 && ConvenienceFixedFees > 0)
            {
                rowMessage.Append("You are allowed to set one only (Tip or ConvenienceFeeFixed or ConvenienceFeePercentage).");
                isRowValid = false;
            }

            // These optional text fields may be at most 25 characters each when given.
            if (!string.IsNullOrWhiteSpace(item.LoyaltyNumber) && item.LoyaltyNumber.Length > 25)
            {
                rowMessage.Append("LoyaltyNumber is Not Valid.");
                isRowValid = false;
            }
            if (!string.IsNullOrWhiteSpace(item.BillNumber) && item.BillNumber.Length > 25)
            {
                rowMessage.Append("BillNumber is Not Valid.");
                isRowValid = false;
            }
            if (!string.IsNullOrWhiteSpace(item.MobileNumber) && item.MobileNumber.Length > 25)
            {
                rowMessage.Append("MobileNumber is Not Valid.");
                isRowValid = false;
            }

            if (!string.IsNullOrWhiteSpace(item.CustomerLabel) && item.CustomerLabel.Length > 25)
            {
                rowMessage.Append("CustomerLabel is Not Valid.");
                isRowValid = false;
            }
            if (!string.IsNullOrWhiteSpace(item.PurposeOfTransaction) && item.PurposeOfTransaction.Length > 25)
            {
                rowMessage.Append("PurposeOfTransaction is Not Valid.");
                isRowValid = false;
            }

            decimal terminalId = 0;
            // The terminal label must be a single token of at most 18 characters that parses as a
            // number, which is then used as the terminal id.
            if (string.IsNullOrWhiteSpace(item.TerminalLabel) || item.TerminalLabel.Split(' ').Length > 1 || item.TerminalLabel.Length > 18 || !decimal.TryParse(item.TerminalLabel, out terminalId))
            {
                rowMessage.Append("TerminalLabel not valid.");
                isRowValid = false;
            }
            else
            {
                // The cache is searched under the lock. A miss (null, or an object without a
                // TerminalID value) leads to a database lookup, and a terminal found there is
                // added for later rows.
                TerminalR2P terminalObj = new TerminalR2P();
                lock (terminalList)
                {
                    if (terminalList != null && terminalList.Any())
                    {
                        terminalObj = terminalList.FirstOrDefault(s => s.TerminalID == terminalId);
                    }
                }

                if (terminalObj == null || !terminalObj.TerminalID.HasValue)
                {
                    terminalObj = TerminalDBHelper.GetTerminalR2PByTerminalId(terminalId);
                    if (terminalObj != null)
                    {
                        lock (terminalList)
                        {
                            terminalList.Add(terminalObj);
                        }
                    }
                }

                // The terminal must exist, be a POS terminal and be active.
                if (terminalObj == null || terminalObj.TerminalTypeId != (int)Common.Constants.TerminalTypes.POS || terminalObj.Status != (int)TerminalStatus.Active)
                {
                    rowMessage.Append("TerminalLabel not valid.");
                    isRowValid = false;
                }

                // Only when every earlier check passed is the terminal also required to be
                // primary.
                if (isRowValid)
                {
                    if (terminalObj == null || !terminalObj.IsPrimary)
                    {
                        rowMessage.Append(MwServerConstants.TerminalNotMerchant);
                        isRowValid = false;
                    }
                }
            }
            // The transaction reference is optional but limited to 300 characters.
            if (!string.IsNullOrWhiteSpace(item.TransactionReference) && item.TransactionReference.Length > 300)
            {
                rowMessage.Append("Transaction Reference is Not Valid ( Length must be smaller than 300 )");
                isRowValid = false;
            }
        }
        /// <summary>
        /// Checks the decimal's text for at most two digits after the point: 12.5 and 12 pass,
        /// while 12.345 fails. A decimal keeps its scale, so a value parsed from "12.500" also
        /// fails.
        /// </summary>
        bool CheckNumberofFractions(decimal txnAmnt)
        {
            string[] split = txnAmnt.ToString().Split('.');
            if (split.Length > 1)
            {
                string wholepart = split[1];
                if (wholepart.Length > 2)
                    return false;
            }
            return true;
        }

        #endregion
    }
}
