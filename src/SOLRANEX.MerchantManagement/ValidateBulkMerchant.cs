/*
 * Registers an uploaded bulk merchant file and checks its rows. ValidateRequest parses the JSON
 * text into BulkMerchantDetails objects held in the rows field, and Execute and ValidateRow both
 * read that field, so ValidateRequest has to run first. Execute saves the master record
 * synchronously and puts its id in the response. A background task then runs ValidateRow on every
 * row, saves each row with its messages and status, and saves the master again with a final
 * status.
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
using System.Threading.Tasks;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    /// <summary>
    /// Takes an uploaded bulk merchant file (its rows as JSON): saves the file as a bulk merchant master and, in the
    /// background, checks each row for what the merchant's save needs, saving it with its verdict. A file with at
    /// least one valid row is ready to save (SaveBulkMerchant saves its valid rows); one with none has failed.
    /// </summary>
    public class ValidateBulkMerchant<T, R> : TransformOperationBase<T, R>
        where T : ValidateBulkMerchantReq, new()
        where R : ValidateBulkMerchantRes, new()
    {
        /// <summary>
        /// Every public writable string property of BulkMerchantDetails, found once by reflection.
        /// ValidateRequest fills these from each JSON item, and ValidateRow picks the Is* and MDR
        /// ones out of this same set, so a new string property is handled by both without further
        /// code. Non-string properties such as RowNum are not in it.
        /// </summary>
        private static readonly PropertyInfo[] RowFields = typeof(BulkMerchantDetails).GetProperties()
            .Where(p => p.PropertyType == typeof(string) && p.CanWrite).ToArray();

        /// <summary>
        /// Collects the start and end lines of the background validation and is written to the log
        /// once, at its end.
        /// </summary>
        private readonly StringBuilder serviceLogs = new StringBuilder();
        /// <summary>
        /// Parsed rows in file order, set by ValidateRequest and read by Execute and ValidateRow,
        /// which also uses it for the in-file duplicate name count.
        /// </summary>
        private List<BulkMerchantDetails> rows;

        protected override void ValidateRequest(T requestParameter)
        {
            // All four inputs are required, and a BankId of zero or less is rejected in the same
            // way as a blank name, path or JSON.
            if (string.IsNullOrWhiteSpace(requestParameter.FileName) || string.IsNullOrWhiteSpace(requestParameter.FilePath)
                || string.IsNullOrWhiteSpace(requestParameter.Merchants) || requestParameter.BankId <= 0)
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            // Any failure while reading the JSON, including text that is not a list of objects,
            // ends as the same InvalidRequest error, so the caller does not see why parsing
            // failed.
            try
            {
                var serializer = new DataContractJsonSerializer(typeof(List<Dictionary<string, object>>));
                var items = (List<Dictionary<string, object>>)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(requestParameter.Merchants)));
                rows = new List<BulkMerchantDetails>();
                foreach (var item in items)
                {
                    // RowNum is 1-based in input order, so the third item gets 3.
                    var row = new BulkMerchantDetails { RowNum = rows.Count + 1 };
                    foreach (var field in RowFields)
                    {
                        object value;
                        // Keys are matched to property names. A missing key or a JSON null leaves
                        // the property at its default, which ValidateRow then treats as blank.
                        // Other values become invariant-culture text and are trimmed, so the
                        // number 2.5 becomes "2.5" and " Acme " becomes "Acme".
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
            // MerchantCount is the number of parsed rows and is fixed before any row is checked.
            var master = new BulkMerchantMaster
            {
                FileName = requestParameter.FileName,
                FilePath = requestParameter.FilePath,
                BankId = requestParameter.BankId,
                UserId = requestParameter.CurrentUserId.GetValueOrDefault(),
                MerchantCount = rows.Count,
                CreateDate = DateTime.Now
            };
            // Saved first so that its id exists to link every row to. An id of zero or less means
            // the save failed, and then nothing runs in the background.
            master.Id = BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(master);
            if (master.Id <= 0)
                throw new SOLRANEXBusinessException("File not saved");
            // The caller gets the master id as TicketId while the rows are still being checked.
            // Row results and the final status appear in the database only later.
            responseParameter.TicketId = master.Id;
            responseParameter.Success = SuccessEnum.Success;

            // Not awaited: the request returns as soon as the task is queued, and the task keeps
            // using rows and master after that.
            Task.Run(() =>
            {
                serviceLogs.AppendLine($"--- Start ValidateFileContent BulkMerchantMasterId {master.Id} - Date {DateTime.Now}");
                try
                {
                    int valid = 0;
                    foreach (var row in rows)
                    {
                        row.BulkMerchantMasterId = master.Id;
                        row.CreateDate = DateTime.Now;
                        row.ValidationMessage = ValidateRow(row, master.BankId);
                        // A row is valid exactly when ValidateRow returns no text. Its empty
                        // message is then replaced by "Valid", so the saved message is never
                        // blank.
                        row.RecordStatus = string.IsNullOrEmpty(row.ValidationMessage) ? (int)BulkMerchantDetailsStatus.Valid : (int)BulkMerchantDetailsStatus.Invalid;
                        if (row.RecordStatus == (int)BulkMerchantDetailsStatus.Valid)
                        {
                            valid++;
                            row.ValidationMessage = "Valid";
                        }
                        // Each row is saved whether it is valid or not, so the details table holds
                        // every row with its verdict.
                        BulkMerchantDetailsDBHelper.SaveBulkMerchantDetails(row);
                    }
                    // ReadyToSave needs just one valid row. With 5 rows and 1 valid the file is
                    // ReadyToSave; with no rows, or none valid, it is Failed.
                    master.Status = valid > 0 ? (int)BulkMerchantMasterStatus.ReadyToSave : (int)BulkMerchantMasterStatus.Failed;
                }
                catch (Exception ex)
                {
                    // An exception ends the loop, so rows after the failing one are not saved, and
                    // the master is marked Error instead of ReadyToSave or Failed.
                    master.Status = (int)BulkMerchantMasterStatus.Error;
                    LogManager.LogException(ex);
                }
                master.UpdateDate = DateTime.Now;
                // Saved again with its Id set, carrying the final Status and UpdateDate. This runs
                // after both the normal path and the error path.
                BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(master);
                serviceLogs.AppendLine($"--- End ValidateFileContent BulkMerchantMasterId {master.Id} - Date {DateTime.Now}");
                LogManager.LogMessage(serviceLogs, "ValidateBulkMerchant");
            });
        }

        /// <summary>What is wrong with a row for the merchant's save; empty where nothing is.</summary>
        private string ValidateRow(BulkMerchantDetails row, long bankId)
        {
            // Each message is appended with a trailing space and the result is trimmed at the end,
            // so an empty result means every check passed.
            var errors = new StringBuilder();
            Action<bool, string> check = (wrong, message) => { if (wrong) errors.Append(message).Append(' '); };
            decimal number;
            int integer;
            bool flag;

            check(string.IsNullOrWhiteSpace(row.MerchantName), "Merchant Name is required.");
            // The count includes the row itself, so any case-insensitive repeat in the file flags
            // every copy: rows "Acme" and "ACME" both get this message. A name already held by a
            // merchant of the same bank is flagged too.
            check(!string.IsNullOrWhiteSpace(row.MerchantName)
                  && (rows.Count(r => string.Equals(r.MerchantName, row.MerchantName, StringComparison.OrdinalIgnoreCase)) > 1
                      || MerchantDBHelper.GetMerchantByMerchantName(row.MerchantName, bankId) != null), "Merchant Name already exists.");
            // Codes must be whole numbers found by Id in the cached lists. Blank or non-numeric
            // text fails TryParse and so fails the check.
            check(!int.TryParse(row.MCC, out integer) || !CacheManager.Instance.MerchantCategoryCodeList.Any(c => c.Id == integer), "MCC is not valid.");
            check(!int.TryParse(row.CountryId, out integer) || !CacheManager.Instance.CountryList.Any(c => c.Id == integer), "Country is not valid.");
            // CityId is looked up in the cached state list.
            check(!int.TryParse(row.CityId, out integer) || !CacheManager.Instance.StateList.Any(s => s.Id == integer), "City is not valid.");
            check(string.IsNullOrWhiteSpace(row.Address), "Address is required.");
            // Leading plus signs are stripped before the digit check, so "+201234" passes while
            // "20-1234" fails.
            check(string.IsNullOrWhiteSpace(row.ContactPersonMobile) || !row.ContactPersonMobile.TrimStart('+').All(char.IsDigit), "Contact Person Mobile is not valid.");
            check(!int.TryParse(row.SettCurrency, out integer) || !CacheManager.Instance.CurrencyList.Any(c => c.Id == integer), "Settlement Currency is not valid.");
            check(!int.TryParse(row.SettDuration, out integer) || integer < 0, "Settlement Duration is not valid.");
            check(!new[] { "1", "2", "3", "4" }.Contains(row.SettlementAccType), "Settlement Account Type is not valid.");
            // A bank account number is needed only when the settlement account type is not "4" and
            // the row is not settled by an aggregator ("true" in any letter case).
            check(row.SettlementAccType != "4" && !"true".Equals(row.IsSettledByAggregator, StringComparison.OrdinalIgnoreCase)
                  && string.IsNullOrWhiteSpace(row.BankAccNumber), "Bank Account Number is required.");
            // Each of the four limits must be a non-negative invariant-culture number. Thousands
            // separators are allowed, so "1,000.50" passes. Every failing limit appends the same
            // message again.
            foreach (var amount in new[] { row.MinTxnAmnt, row.MaxTxnAmnt, row.DailyLimitAmnt, row.MonthlyLimitAmnt })
                check(!decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out number) || number < 0, "Transaction limits are not valid.");
            check(!int.TryParse(row.DailyMaxTxnCount, out integer) || integer < 0, "Daily Max Transaction Count is not valid.");
            check(!int.TryParse(row.NotificationMethod, out integer), "Notification Method is not valid.");
            // The email is optional; only a non-blank value is checked for format.
            check(!string.IsNullOrWhiteSpace(row.UserEmail) && !new EmailAddressAttribute().IsValid(row.UserEmail), "User Email is not valid.");
            // The Meeza Digital fields are required only when IsTahweel parses as true. Any other
            // value skips them here, and a non-boolean value is flagged by the Is* loop below.
            if (bool.TryParse(row.IsTahweel, out flag) && flag)
            {
                check(string.IsNullOrWhiteSpace(row.TahweelMobile), "Meeza Digital Mobile is required.");
                check(!int.TryParse(row.TahweelIdentType, out integer), "Meeza Digital Identification Type is not valid.");
            }
            // Every string property whose name starts with "Is" is optional, but when given it
            // must be "true" or "false" in any letter case.
            foreach (var field in RowFields.Where(f => f.Name.StartsWith("Is", StringComparison.Ordinal)))
            {
                var value = (string)field.GetValue(row);
                check(!string.IsNullOrWhiteSpace(value) && !bool.TryParse(value, out flag), field.Name + " is not valid.");
            }
            // MDR fields are optional but must be decimal numbers when given. The Is* MDR flags
            // and MDRExceptionTemplateId are left out of this check.
            foreach (var field in RowFields.Where(f => f.Name.Contains("MDR") && !f.Name.StartsWith("Is", StringComparison.Ordinal) && f.Name != "MDRExceptionTemplateId"))
            {
                var value = (string)field.GetValue(row);
                check(!string.IsNullOrWhiteSpace(value) && !decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number), field.Name + " is not valid.");
            }
            return errors.ToString().Trim();
        }
    }
}
