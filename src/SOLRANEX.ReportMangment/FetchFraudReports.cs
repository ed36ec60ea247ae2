/*
 * Builds a bank's daily fraud reports as text: one file lists merchant records and one lists
 * transaction records, each line made of fields joined by "!~". ValidateRequest loads the bank
 * into requestBank. BeforeExecute then moves the request's ReportDate to the day after the bank's
 * last saved report, or after the bank's insertion date if it has none, and saves a new
 * report-cycle record whose number is kept in ReportCycleNumber. Execute reads requestBank,
 * ReportDate and ReportCycleNumber, so it depends on both earlier steps having run. Execute adds
 * one FraudReportData entry per requested report type, with the whole file text in ReportLogs.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.ReportMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SOLRANEX.ReportMangment
{
    /// <summary>
    /// Closes the generic operation over the concrete fraud-report request and response types.
    /// </summary>
    public class FetchFraudReports : FetchFraudReports<FetchFraudReportReq, FetchFraudReportRes>
    {
    }

    /// <summary>
    /// Generic over the request and response so that subclasses can reuse the same steps with
    /// derived message types.
    /// </summary>
    public class FetchFraudReports<T, R> : TransformOperationBase<T, R>
        where T : FetchFraudReportReq, new() where R : FetchFraudReportRes, new()
    {
        /// <summary>
        /// Set by ValidateRequest; BeforeExecute and Execute read its Id and Name without a null
        /// check.
        /// </summary>
        protected Bank requestBank { get; set; }

        public List<Merchant> bankMerchants { get; set; }

        /// <summary>
        /// Id returned when the report-cycle record is saved; it forms the last part of each
        /// generated file name.
        /// </summary>
        protected int ReportCycleNumber { get; set; }

        /// <summary>
        /// Rejects the request with InvalidRequest when no bank matches BankId, so the later steps
        /// never see a null requestBank.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            requestBank = BankDBHelper.GetBank(requestParameter.BankId);
            if (requestBank == null)
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // Last fraud report stored for this bank; it decides the date the new cycle covers.
            var lastReportDate = ReportsDBHelper.LastFraudReportsByBank(requestParameter.BankId);

            // If the bank's last report is at day D and the request asks for a later day, the
            // report covers day D+1 instead. This way skipped days are reported one at a time in
            // order. If the request is for day D or earlier, or the last report has no date, the
            // requested date is kept.
            if (lastReportDate != null && lastReportDate.ReportDate.HasValue && lastReportDate.ReportDate.Value.Date < requestParameter.ReportDate.Date)
            {
                // Keeps only the date part, so the time of the last report does not carry into the
                // new one.
                requestParameter.ReportDate = lastReportDate.ReportDate.Value.Date.AddDays(1);
            }
            else if (lastReportDate == null)
            {
                // A bank with no report history starts from the day after it was inserted; if the
                // bank is not in the in-memory list, the requested date is kept.
                var tempBank = MWServer.Instance.BankFactory.BankList.FirstOrDefault(x => x.Id == requestParameter.BankId);
                if (tempBank != null)
                {
                    requestParameter.ReportDate = tempBank.InsertionDate.Date.AddDays(1);
                }
            }

            // create report cycle record
            var report = new FraudReport();
            report.InsertionDate = System.DateTime.Now;
            report.BankId = requestBank.Id;
            report.ReportDate = requestParameter.ReportDate;
            // The cycle record is saved before any file is built, so it exists even when both
            // reports come back empty.
            ReportCycleNumber = ReportsDBHelper.Save(report);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Starts empty; a ReportType matching neither branch returns no entries.
            responseParameter.ReportData = new List<FraudReportData>();

            // A request of type All passes both checks and gets both the merchant and the
            // transaction entry.
            if (requestParameter.ReportType == (int)ReportType.FraudMerchant || requestParameter.ReportType == (int)ReportType.All)
            {
                // merchant report
                var merchantReportName = "MerchantFraud" + requestBank.Name;
                var merchantBatchLogList = CreateMerchantReportFile(requestParameter);

                // The file name is the report name, the report date and the cycle number. The
                // whole file text goes into ReportLogs rather than being written to disk here.
                responseParameter.ReportData.Add(new FraudReportData { FileName = string.Format("{0}{1:yyyMMdd}{2}.txt", merchantReportName, requestParameter.ReportDate.Date, this.ReportCycleNumber), ReportLogs = merchantBatchLogList, ReportType = ReportType.FraudMerchant, ReportDate = requestParameter.ReportDate });
            }

            if (requestParameter.ReportType == (int)ReportType.FraudTransaction || requestParameter.ReportType == (int)ReportType.All)
            {
                // transaction report
                var transactionReportName = "TransactionFraud" + requestBank.Name;
                var transactionBatchLogList = CreateTransactionReportFile(requestParameter);

                responseParameter.ReportData.Add(new FraudReportData { FileName = string.Format("{0}{1:yyyMMdd}{2}.txt", transactionReportName, requestParameter.ReportDate.Date, this.ReportCycleNumber), ReportLogs = transactionBatchLogList, ReportType = ReportType.FraudTransaction, ReportDate = requestParameter.ReportDate });
            }
        }

        /// <summary>
        /// Returns an empty string when no merchant rows exist for the bank and date, so the entry
        /// is still added with empty content.
        /// </summary>
        private string CreateMerchantReportFile(T requestParameter)
        {
            List<MerchantFraudReport> merchants = ReportsDBHelper.GetFraudMerchantReport(requestParameter.BankId, requestParameter.ReportDate);

            StringBuilder sBuilder = new StringBuilder();

            if (merchants != null && merchants.Any())
            {
                foreach (var merchant in merchants)
                {
                    BuildMerchantReportRec(sBuilder, merchant);
                }
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// Appends one line of 40 fields, numbered 0 to 39, with "!~" before each field after the
        /// first and one more after the last. The returned true is not used by the caller.
        /// </summary>
        private bool BuildMerchantReportRec(StringBuilder sBuilder, MerchantFraudReport merchant)
        {
            var action = string.Empty;
            var separator = "!~";

            // An ActionType other than Register, Delete or Modify leaves field 0 empty.
            switch ((MerchantAction)merchant.ActionType)
            {
                case MerchantAction.Register:
                    {
                        action = "C";
                    } break;
                case MerchantAction.Delete:
                    {
                        action = "D";
                    } break;
                case MerchantAction.Modify:
                    {
                        action = "M";
                    } break;
            }

            // 0
            sBuilder.Append(action);

            // 1
            sBuilder.Append(separator);
            // Field 1 is A for an aggregator, S for a merchant with an AggregatorId, and M
            // otherwise. IsAggregator is checked first, so an aggregator that also has an
            // AggregatorId is still A.
            if (merchant.IsAggregator) sBuilder.Append("A");
            else if (merchant.AggregatorId != null) sBuilder.Append("S");
            else sBuilder.Append("M");

            // 2
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MerchantId);

            // 3
            sBuilder.Append(separator);
            // Blank or whitespace-only parent IDs become an empty field.
            if (string.IsNullOrWhiteSpace(merchant.ParentMerchantID)) sBuilder.Append(string.Empty);
            else sBuilder.Append(merchant.ParentMerchantID); // 3

            // 4
            sBuilder.Append(separator);
            sBuilder.Append(merchant.AcquiringMerchantID);

            // 5
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MerchantName);

            // 6
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MerchantCity);

            // 7
            sBuilder.Append(separator);
            sBuilder.Append(merchant.Address1);

            // 8
            sBuilder.Append(separator);
            sBuilder.Append(merchant.Address2);

            // 9
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MerchantCategoryCode);

            // 10
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MerchantCategoryName);

            // 11
            sBuilder.Append(separator);
            sBuilder.Append(merchant.Latitude);

            // 12
            sBuilder.Append(separator);
            sBuilder.Append(merchant.Longitude);

            // 13
            sBuilder.Append(separator);
            sBuilder.Append(merchant.CommercialRegistrationNumber);

            // 14
            sBuilder.Append(separator);
            sBuilder.Append(merchant.ContactNumber);

            // 15
            sBuilder.Append(separator);
            sBuilder.Append(merchant.CanRefund ? "True" : "False");

            // 16
            sBuilder.Append(separator);
            // The BACC value is decrypted before it is written; a blank value leaves the field
            // empty.
            if (!string.IsNullOrWhiteSpace(merchant.BACC)) sBuilder.Append(RC4DataEncryption.DecryptData(merchant.BACC));

            // 17
            sBuilder.Append(separator);
            sBuilder.Append(merchant.Currency);

            // 18
            sBuilder.Append(separator);
            sBuilder.Append(merchant.IsSVA ? "True" : "False");

            // 19
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MinTransactionAmount);

            // 20
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MaxTransactionAmount);

            // 21
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MonthlyLimitAmount);

            // 22
            sBuilder.Append(separator);
            sBuilder.Append(merchant.DailyLimitAmount);

            // 23
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MaxTransactionCountPerDay);

            // 24
            sBuilder.Append(separator);
            sBuilder.Append(merchant.TahweelEnabled ? "True" : "False");

            // 25
            sBuilder.Append(separator);
            sBuilder.Append(merchant.mVisaEnabled ? "True" : "False");

            // 26
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MeezaEnabled ? "True" : "False");

            // 27
            sBuilder.Append(separator);
            sBuilder.Append(merchant.PayLinkEnabled ? "True" : "False");

            // 28
            sBuilder.Append(separator);
            sBuilder.Append(merchant.EmailAddress);

            // 29
            sBuilder.Append(separator);
            sBuilder.Append(merchant.TahweelId);

            // 30
            sBuilder.Append(separator);
            sBuilder.Append(merchant.mVisaId);

            // 31
            sBuilder.Append(separator);
            sBuilder.Append(merchant.TahweelMobileNumber);

            // 32
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MDRExceptional ? "True" : "False");

            // 33
            sBuilder.Append(separator);
            sBuilder.Append(merchant.MDREnabled ? "True" : "False");

            // 34
            sBuilder.Append(separator);
            // Date and time are written with no separator between them. A null date prints as
            // DateTime.MinValue rather than an empty field.
            sBuilder.AppendFormat("{0:yyyy-MM-ddHH:mm:ss}", merchant.CreationDate ?? System.DateTime.MinValue);

            // 35
            sBuilder.Append(separator);
            sBuilder.Append(merchant.CreationUser);

            // 36
            sBuilder.Append(separator);
            sBuilder.Append(merchant.ApprovedBy);

            // 37
            sBuilder.Append(separator);
            sBuilder.AppendFormat("{0:yyyy-MM-ddHH:mm:ss}", merchant.LastModificationDate ?? System.DateTime.MinValue);

            // 38
            sBuilder.Append(separator);
            sBuilder.Append(merchant.NumberOfTerminals);

            // 39
            sBuilder.Append(separator);
            sBuilder.Append(merchant.NumberOfBranches);

            // The trailing separator comes before the line break, so every line ends with "!~".
            sBuilder.AppendLine(separator);

            return true;
        }

        /// <summary>
        /// Same steps as CreateMerchantReportFile, for the transaction rows of the same bank and
        /// date.
        /// </summary>
        private string CreateTransactionReportFile(T requestParameter)
        {
            List<TransactionFraudReport> transactions = ReportsDBHelper.GetFraudTransactionReport(requestParameter.BankId, requestParameter.ReportDate);

            StringBuilder sBuilder = new StringBuilder();

            if (transactions != null && transactions.Any())
            {
                foreach (var transaction in transactions)
                {
                    BuildTransactionReportRec(sBuilder, transaction);
                }
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// Unlike merchant lines, this line has no action field and starts with the merchant ID.
        /// Every field, the last included, is followed by "!~".
        /// </summary>
        private bool BuildTransactionReportRec(StringBuilder sBuilder, TransactionFraudReport transaction)
        {
            var separator = "!~";

            // 0
            sBuilder.Append(transaction.MerchantId);
            sBuilder.Append(separator);

            // 1
            sBuilder.Append(transaction.AcquirerID);
            sBuilder.Append(separator);

            // 2
            sBuilder.Append(transaction.SystemTransactionID);
            sBuilder.Append(separator);

            // 3
            sBuilder.AppendFormat("{0:yyyy-MM-ddHH:mm:ss}", transaction.TransactionDate ?? System.DateTime.MinValue);
            sBuilder.Append(separator);

            // 5
            if (string.IsNullOrEmpty(transaction.NPSEncryptedCardNo))
            {
                // The decrypted NPSEncryptedCardNo is used when present; the PAN is the fallback,
                // and with neither the card field stays empty.
                if (!string.IsNullOrWhiteSpace(transaction.PAN))
                {
                    sBuilder.Append(transaction.PAN);
                }
            }
            else sBuilder.Append(RC5DataEncryption.DecryptData(transaction.NPSEncryptedCardNo));
            sBuilder.Append(separator);

            // 6
            sBuilder.Append(transaction.Currency);
            sBuilder.Append(separator);

            // 7
            sBuilder.Append(transaction.TerminalID);
            sBuilder.Append(separator);

            // 8
            string channelValue = string.Empty;
            // Maps terminal types 101 to 104 to channel codes; any other value gives an empty
            // field.
            switch (transaction.TerminalType)
            {
                case 101: channelValue = "mpos"; break;
                case 102: channelValue = "POS"; break;
                case 103: channelValue = "WT"; break;
                case 104: channelValue = "DQR"; break;
            }
            sBuilder.Append(channelValue);
            sBuilder.Append(separator);

            // 9
            if (!string.IsNullOrWhiteSpace(transaction.AuthResponseCode)) sBuilder.Append(transaction.AuthResponseCode);
            sBuilder.Append(separator);

            // 10
            if (CacheManager.Instance.TransactionTypesList == null)
                CacheManager.Instance.Init();
            // The transaction-type cache is loaded on first use before this lookup.
            var type = CacheManager.Instance.TransactionTypesList.Where(x => x.TransactionTypeId == transaction.TransactionType).FirstOrDefault();

            // An unknown transaction type, or one without DTFTxnActionCode, writes 0.
            var txnActionCode = (type != null && type.DTFTxnActionCode != null) ? System.Convert.ToInt32(type.DTFTxnActionCode) : 0;
            sBuilder.Append(txnActionCode);
            sBuilder.Append(separator);

            // 11
            if (transaction.OriginalTransactionID != null) sBuilder.Append(transaction.OriginalTransactionID);
            sBuilder.Append(separator);

            // 12
            sBuilder.Append(transaction.TransactionAmount);
            sBuilder.Append(separator);

            // 13
            sBuilder.Append(transaction.TipsorConvFees);
            sBuilder.Append(separator);

            // 14
            sBuilder.Append(transaction.MDRValue);
            sBuilder.Append(separator);

            // 15
            sBuilder.Append(transaction.AcquirerFees);
            sBuilder.Append(separator);

            // 16
            sBuilder.Append(transaction.ConsumerAmount);
            sBuilder.Append(separator);

            // 17
            sBuilder.Append(transaction.TransactionNetAmount);
            sBuilder.Append(separator);

            // 18
            sBuilder.Append(transaction.NetworkReferenceNumber);

            // Field 18 is followed by the final separator and the line break.
            sBuilder.AppendLine(separator);

            return true;
        }
    }
}
