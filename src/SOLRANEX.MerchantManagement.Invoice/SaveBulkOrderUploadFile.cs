/*
 * Reads a merchant's uploaded CSV of payment orders, checks each row, and sends every row that
 * passes as an order-initiation request to the invoice service, tracking progress in a bulk file
 * record. Execute checks the merchant and bank configuration, resolves the email sender address
 * and an optional SMS sender name, and saves the record with status ReadFile. It then parses every
 * row as raw strings and queues SaveBulk as a Hangfire background job. SaveBulk validates rows and
 * writes failures to a text error file. It saves the same record again as Failed when no row
 * passes, or as CreatingOrders and then Completed with success and failure counts.
 */
using AutoMapper;

using CsvHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Transactions;

using Framework.Core;
using Framework.InfraStructure;
using Framework.InfraStructure.SystemMode;
using Framework.Manager;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages.InvoiceCloudMessages;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using Common.Constants;
using Common.Exceptions;
using SOLRANEX.Utilities;
using SOLRANEX.HostsCommunicatorEngine;
using Common.Message.IntegrationMessages.Invoice;
using SOLRANEX.Adapters.BankingServices.Logging;
using Hangfire;
using static System.Net.Mime.MediaTypeNames;
namespace SOLRANEX.MerchantManagement.Invoice
{
    public class SaveBulkOrderUploadFile<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkOrderUploadFileReq, new()
        where R : SaveBulkOrderUploadFileRes, new()
    {
        private List<BulkOrderFile> OrderList { get; set; }
        protected override bool CheckSystemMode { get { return true; } }
        /// <summary>
        /// A null request is a business error, while a blank file name or path is a system error
        /// with the generic invalid-request code; both must be present because Execute stores the
        /// name and opens the file at the path.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderRequest);
            if (string.IsNullOrWhiteSpace(requestParameter.FileName)
            || string.IsNullOrWhiteSpace(requestParameter.FilePath))
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            
            // The merchant is looked up by its reference ID, and a missing merchant stops the
            // upload before any bulk record is saved.
            Merchant merchantDetails = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefID, false);
            if (merchantDetails == null) throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
            // A merchant with no bank ID looks up bank 0 through GetValueOrDefault; a null
            // configuration ends the upload with BankConfigurationMissing.
            var requestBankConfiguration = CacheManager.Instance.GetBankConfiguration(merchantDetails.BankId.GetValueOrDefault());
            if (requestBankConfiguration == null) throw new SOLRANEXBusinessException(MwServerConstants.BankConfigurationMissing);

            // The settlement supplies the default currency for rows with a blank Currency column
            // in SaveBulk.
            MerchantSettlement settlement = MerchantSettlementDBHelper.GetMerchantSettlement(merchantDetails.SettlementId.GetValueOrDefault());
            var EmailSenderAddress = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MailFrom, merchantDetails.BankId);
            // Stays empty unless the bank's active SMS API is Smspoh, the global per-bank-sender
            // flag is true, and the bank has a non-empty sender name configured.
            string SMSSenderName = "" ;

            var activeSMS = ActiveSMSApi(merchantDetails.BankId);
            if (!string.IsNullOrWhiteSpace(activeSMS))
            {
                // The configured API name is compared case-insensitively with the enum name, so
                // "smspoh" and "SMSPOH" both match.
                if (SMSAPIType.Smspoh.ToString().Equals(activeSMS, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Convert.ToBoolean gives false for a null setting, accepts "true" or "false"
                    // in any case, and throws on any other text.
                    if (Convert.ToBoolean(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpgSetSenderNameByBank)))
                    {
                        var senderName = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpgSmsSenderName, merchantDetails.BankId);
                        if (!string.IsNullOrEmpty(senderName)) {
                            SMSSenderName = senderName;
                        }
                    }
                }
            }

            // Starts empty and is handed to the job, which fills it with the rows that pass
            // validation.
            List<BulkOrderUploadDto> BulkOrderUploadDtoList = new List<BulkOrderUploadDto>();
            // The record starts in ReadFile status with local creation time and the caller's
            // declared order count; the job later sets the actual success and failure counts.
            BulkOrderFile bulkOrder = new BulkOrderFile
            {
                Status = BulkUploadStatus.ReadFile.ToString(),                
                FileName = requestParameter.FileName,
                FilePath = requestParameter.FilePath,
                CreateionTime = DateTime.Now,
                MerchantRefID = merchantDetails.MerchantRefId,
                FileDescription = requestParameter.FileDescription,
                TotalNumberOfOrders = requestParameter.TotalNumberOfOrders
            };
            // Saved before parsing, so a CSV read error leaves a record in ReadFile status; the
            // returned Id stays on this object for the later saves in SaveBulk.
            bulkOrder.Id = BulkOrderFileDBHelper.SaveBulkOrderFile(bulkOrder);
            string[] lines = File.ReadAllLines(requestParameter.FilePath);
            List<BulkOrderUploadDto> records = new List<BulkOrderUploadDto>();
            using (var reader = new StreamReader(requestParameter.FilePath))
            {
                using (var csvReader = new CsvReader(reader, CultureInfo.InvariantCulture))
                {
                    // The first Read plus ReadHeader consume the header row so fields can be
                    // fetched by column name; a missing column makes GetField throw, which ends
                    // Execute before the job is queued.
                    csvReader.Read();
                    csvReader.ReadHeader();
                    // Each data row becomes one DTO of untouched strings. The file's ExpiryDate,
                    // ReferenceNumber and RedirectURL columns map to ExpiryDateTime,
                    // BillerRefNumber and CallBackUrl.
                    while (csvReader.Read())
                    {
                        var record = new BulkOrderUploadDto
                        {
                            TerminalId = csvReader.GetField("TerminalId"),
                            PayerName = csvReader.GetField("PayerName"),
                            Amount = csvReader.GetField("Amount"),
                            Currency= csvReader.GetField("Currency"),
                            ExpiryDateTime = csvReader.GetField("ExpiryDate"),
                            MaxNumberOfPayment = csvReader.GetField("MaxNumberOfPayment"),
                            Message = csvReader.GetField("Message"),
                            NotificationMethod = csvReader.GetField("NotificationMethod"),
                            NotificationValue = csvReader.GetField("NotificationValue"),
                            BillerRefNumber = csvReader.GetField("ReferenceNumber"),
                            CallBackUrl = csvReader.GetField("RedirectURL")
                        };
                        records.Add(record);
                    }
                }
            }
            
                //save to db
            BackgroundJob.Enqueue(() =>SaveBulk(merchantDetails, requestBankConfiguration, settlement, EmailSenderAddress, SMSSenderName, BulkOrderUploadDtoList, bulkOrder, records, profile.BankId));
            
        }
        /// <summary>
        /// Public so Hangfire can invoke it; bankId is used only to look up the bank URL sent with
        /// each order.
        /// </summary>
        public void SaveBulk(Merchant merchantDetails,BankConfiguration requestBankConfiguration, MerchantSettlement settlement, string EmailSenderAddress, string SMSSenderName, List<BulkOrderUploadDto> BulkOrderUploadDtoList, BulkOrderFile bulkOrder, List<BulkOrderUploadDto> records, long? bankId)
        {
            // Any exception not caught per order is logged and rethrown, so the background job
            // ends as failed and the record keeps its last saved status.
            try
            {
                // A new GUID name gives each run its own error file.
                string strFILE_NAME = System.Guid.NewGuid().ToString() + ".txt";
                // HostingEnvironment.MapPath returns null outside an ASP.NET host, so the folder
                // under the application base directory is used instead; both forms end in a
                // separator so the file name can be appended directly.
                string strLogFilePath = System.Web.Hosting.HostingEnvironment.MapPath("~/BulkOrderUploadErrors/") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BulkOrderUploadErrors") + Path.DirectorySeparatorChar;
                int rowNumber = 0;
                List<string> OriginalData = new List<string>();
                // Accumulates both validation rejects and order-creation failures into one count.
                int faildCount = 0;
                // Collects error lines from both the validation pass and the order-creation pass
                // for a single error file.
                StringBuilder sb = new StringBuilder();
                foreach (var item in records)
                {
                    // Joins the row's fields in its own order for the error report, not in the
                    // file's column order.
                    string originalOrderData = item.TerminalId + "," + item.PayerName + "," + item.BillerRefNumber + "," + item.Currency + "," + item.Amount + "," + item.Currency + "," + item.NotificationMethod
                        + "," + item.NotificationValue + "," + item.ExpiryDateTime + "," + item.CallBackUrl + "," + item.Message + "," + item.MaxNumberOfPayment;
                    rowNumber++;
                    // Each failed check appends its message followed by " & "; the trailing
                    // ampersand is trimmed when the row is written out.
                    StringBuilder validationErrors = new StringBuilder();
                    #region Validate Data
                    

                    //terminal
                    var terminalId = item.TerminalId;
                    // The digit check runs on the trimmed value, so " 123 " passes here.
                    if (string.IsNullOrEmpty(item.TerminalId)) {
                        validationErrors.AppendFormat("{0} & ", "TerminalId Is Empty");
                    } else
                    {
                        if (!terminalId.ToString().Trim().All(char.IsDigit))
                        {
                            validationErrors.AppendFormat("{0} & ", "Terminal Id should be numeric");
                        }
                    }
                    Terminal terminalDetail = null;
                    // An empty or unparsable ID leaves terminalDetail null, so an empty TerminalId
                    // produces both "TerminalId Is Empty" and "Invalid Terminal Id".
                    if (decimal.TryParse(terminalId, out decimal terminalNumber))
                    {
                        terminalDetail = TerminalDBHelper.GetTerminalByTerminalId(terminalNumber);
                    }
                    if (terminalDetail == null)
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid Terminal Id");
                    }
                    else
                    {
                        // The terminal must be linked to this merchant through its node ID,
                        // otherwise the row is refused.
                        var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminalDetail.NodeId, merchantDetails.MerchantRefId);
                        if (terminalMerchant == null)
                        {
                            validationErrors.AppendFormat("{0} & ", "Temrinal Access Denied");
                        }
                    }

                    // Order Currency
                    var orderCurr = item.Currency;
                    // A blank currency takes the settlement currency without a list check.
                    // Otherwise the text must match a cached currency Id exactly: with Id 5
                    // cached, "5" passes, but " 5" passes the trimmed digit check and then fails
                    // the list check.
                    if (string.IsNullOrWhiteSpace(orderCurr))
                    {
                        orderCurr = settlement.SettCurrency;
                    } else if (!orderCurr.Trim().All(char.IsDigit))
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid Currency Format");
                    }
                    else if(!CacheManager.Instance.CurrencyList.Any(c=>c.Id.ToString() == orderCurr))
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid Currency");
                    }
                        
                    //Amount
                    decimal amount = 0;
                    var strAmount = item.Amount;
                    // Amounts are parsed with the thread's current culture, and anything at or
                    // below 0.01 is rejected, so "0.01" fails while "0.02" passes.
                    if (string.IsNullOrEmpty(item.Amount)) validationErrors.AppendFormat("{0} & ", "Amount Is Empty");
                    else if(!decimal.TryParse(strAmount, out amount))
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid Amount Format");
                    }
                    else if(amount <= 0.01M)
                    {
                        validationErrors.AppendFormat("{0} & ", "Amount should be > 0");
                    }
                    //Notification Method
                    var notificationMethod = item.NotificationMethod;
                    // Only the exact strings "0" and "1" are accepted; the messages below treat 0
                    // as email and 1 as phone.
                    if (string.IsNullOrEmpty(item.NotificationMethod))
                    {
                        validationErrors.AppendFormat("{0} & ", "NotificationMethod Is Empty");
                    }
                    else if (notificationMethod != "0" && notificationMethod != "1")
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid NotificationMethod Format");
                    }
                    var notificationValue = item.NotificationValue;
                    // Checks the value against the chosen method; for any method other than "0" or
                    // "1" no value check runs, since the row has already failed.
                    if(notificationMethod == "0" && string.IsNullOrWhiteSpace(notificationValue))
                    {
                        validationErrors.AppendFormat("{0} & ", "Email Required");
                    }else if(notificationMethod == "0" && !string.IsNullOrWhiteSpace(notificationValue) && !IsEmailValid(notificationValue))
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid Email");
                    }
                    else if (notificationMethod == "1" && string.IsNullOrWhiteSpace(notificationValue))
                    {
                        validationErrors.AppendFormat("{0} & ", "Phone Number Required");
                    }
                    else if (notificationMethod == "1" && !string.IsNullOrWhiteSpace(notificationValue) && !Regex.IsMatch(notificationValue, "^01(0|1|2|5)[0-9]{8}$"))
                    {
                        validationErrors.AppendFormat("{0} & ", "Invalid Phone Number");
                    }

                    // Expiry Date
                    DateTime? expiryDate = null;
                    var strExpiryDate = item.ExpiryDateTime;
                    if (!string.IsNullOrEmpty(strExpiryDate))
                    {
                        // The date must be exactly yyyyMMdd and parses to midnight of that day, so
                        // today's date fails the later-than-now check; a null format provider
                        // means the current culture.
                        if (!DateTime.TryParseExact(strExpiryDate, "yyyyMMdd", null, DateTimeStyles.None, out DateTime exDate))
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid ExpiryDate Format");
                        }
                        else if (exDate <= DateTime.Now)
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid Expiry Date");
                        }
                        // Set even when parsing or the future check failed; such rows are
                        // rejected, so the value is never used.
                        expiryDate = exDate;
                    }
                    else
                    {
                        // A blank expiry defaults to three months from now, including the current
                        // time of day.
                        expiryDate = DateTime.Now.AddMonths(3);
                    }
                    // URL
                    var callBackUrl = item.CallBackUrl;
                    // A redirect URL is optional; when present both checks run, and the same
                    // message can be appended twice.
                    if (!string.IsNullOrEmpty(callBackUrl))
                    {
                        
                        if (!IsUrlValid(callBackUrl))
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid Redirect URL");
                        }
                        if ((callBackUrl.ToLower().Contains("www.".ToLower())
                        && callBackUrl.Count(s => s == '.') == 1) 
                        || callBackUrl.EndsWith("."))
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid Redirect URL");
                        }
                    }
                    // A null message is allowed, and only messages longer than 500 characters are
                    // refused.
                    if (item.Message != null && item.Message.Length > 500)
                    {
                        validationErrors.AppendFormat("{0} & ", "Messag Length > 500");
                    }
                    //MaxNumberOfPayment
                    string maxNoOfPay = item.MaxNumberOfPayment;
                    // The value must be all digits, fit in an int and be above zero, so "0" and
                    // "99999999999" both fail; a blank value defaults to "1".
                    if (!string.IsNullOrWhiteSpace(maxNoOfPay))
                    {
                        if (!maxNoOfPay.All(char.IsDigit))
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid Max Number Of Payment");
                        }
                        else if (!int.TryParse(maxNoOfPay, out var i))
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid Max Number Of Payment");
                        }
                        else if (!(i > 0))
                        {
                            validationErrors.AppendFormat("{0} & ", "Invalid Max Number Of Payment");
                        }
                    }
                    else
                    {
                        maxNoOfPay = "1";
                    }
                    #endregion
                    // A row with any error is written to the error text and counted as failed.
                    // Otherwise its normalized values are kept: the resolved currency, the
                    // reformatted expiry and the defaulted payment count.
                    if (!string.IsNullOrWhiteSpace(validationErrors.ToString()))
                    {
                        //write to file
                        sb.AppendLine(string.Format("in Line Number: {0}, Error: ({1}), Data: ({2})", rowNumber + 1, validationErrors.ToString().Trim().TrimEnd(new char[] { '&' }), originalOrderData));
                        faildCount++;
                    }
                    else
                    {
                        // Expiry is reformatted to yyyyMMddHHmm for the service. OriginalData
                        // holds the data-row count as text, which the later error lines print
                        // under Data.
                        BulkOrderUploadDtoList.Add(new BulkOrderUploadDto
                        {
                            Terminal = terminalDetail,
                            TerminalId = terminalId,
                            Amount = strAmount,
                            NotificationMethod = notificationMethod,
                            NotificationValue = notificationValue,
                            PayerName = item.PayerName,
                            BillerRefNumber = item.BillerRefNumber,
                            CallBackUrl = callBackUrl,
                            ExpiryDateTime = expiryDate.HasValue ? expiryDate.Value.ToString("yyyyMMddHHmm") : null,
                            Message = item.Message,
                            Currency = orderCurr,
                            MaxNumberOfPayment = maxNoOfPay,
                            RowNumber = rowNumber + 1,
                            OriginalData = rowNumber.ToString()
                        });
                    }
                }
                // When no row passes, the error file is written if there are errors and the record
                // is saved as Failed. An empty CSV ends here with no error file and a failure
                // count increased by zero.
                if (BulkOrderUploadDtoList.Count == 0)
                {
                    if (!string.IsNullOrWhiteSpace(sb.ToString()))
                    {
                        DataUtility.SaveFile(strFILE_NAME, strLogFilePath, sb.ToString());
                        bulkOrder.ErrorFilePath = strLogFilePath + strFILE_NAME;
                    }
                    bulkOrder.Status = BulkUploadStatus.Failed.ToString();
                    // Adds to the count already on the record rather than replacing it.
                    bulkOrder.FaildOrderCount += faildCount;
                    var UpdatedBulkOrderId = BulkOrderFileDBHelper.SaveBulkOrderFile(bulkOrder);
                    return;
                }
                // Saved as CreatingOrders before any service call, so the record shows progress
                // while orders are being sent.
                bulkOrder.Status = BulkUploadStatus.CreatingOrders.ToString();

                int BulkOrderId = BulkOrderFileDBHelper.SaveBulkOrderFile(bulkOrder);
                int successCount = 0;
                
                var bankURL = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.BankURL, bankId);
                #region Create Orders
                foreach (var item in BulkOrderUploadDtoList)
                {
                    // Each order has its own try block, so one failing row is counted and logged
                    // and the loop moves on to the next row.
                    try
                    {
                        //get channels

                        var terminalIsTahweel = false;
                        var terminalIsmVisa = false;
                        var terminalIsCard = false;

                        // QR and dynamic QR terminals must be Enabled or the row fails. Their
                        // wallet channels depend on the linked terminal found through DigQRNodeId,
                        // which must also be enabled and not suspended. Without that link both
                        // wallet flags stay false.
                        if (item.Terminal.TerminalTypeId == (int)Common.Constants.TerminalTypes.QR || item.Terminal.TerminalTypeId == (int)Common.Constants.TerminalTypes.DynQR)
                        {
                            if (item.Terminal.Status != (int)TerminalConstants.TerminalStatus.Enabled)
                            {
                                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.TerminalIsInactive);
                            }
                            if (item.Terminal.DigQRNodeId != null)
                            {
                                Terminal crossTerminal = TerminalDBHelper.GetTerminal((long)item.Terminal.DigQRNodeId);
                                if (crossTerminal != null)
                                {
                                    terminalIsTahweel = (crossTerminal.Status == (int)TerminalConstants.TerminalStatus.Enabled && item.Terminal.Status == (int)TerminalConstants.TerminalStatus.Enabled) &&
                                        item.Terminal.IsTahweel && requestBankConfiguration.IsDigQR && requestBankConfiguration.DigQR_IsTahweel && crossTerminal.IsTahweel && !crossTerminal.SuspendTahweel;
                                    terminalIsmVisa = (crossTerminal.Status == (int)TerminalConstants.TerminalStatus.Enabled && item.Terminal.Status == (int)TerminalConstants.TerminalStatus.Enabled) &&
                                        item.Terminal.IsMVisa && requestBankConfiguration.IsDigQR && requestBankConfiguration.DigQR_IsmVisa && crossTerminal.IsMVisa && !crossTerminal.SuspendmVisa;
                                }

                            }

                        } else
                        {
                            // For other terminal types, the wallet channels come from the
                            // terminal's own flags and suspensions combined with the bank's DigQR
                            // settings.
                            terminalIsTahweel = item.Terminal.Status == (int)TerminalConstants.TerminalStatus.Enabled && 
                                requestBankConfiguration.IsDigQR
                                && requestBankConfiguration.DigQR_IsTahweel && item.Terminal.IsTahweel && !item.Terminal.SuspendTahweel;

                            terminalIsmVisa = item.Terminal.Status == (int)TerminalConstants.TerminalStatus.Enabled && 
                                requestBankConfiguration.IsDigQR
                                && requestBankConfiguration.DigQR_IsmVisa && item.Terminal.IsMVisa && !item.Terminal.SuspendmVisa;

                            
                        }

                        // The card channel needs an enabled terminal with card enabled, plus bank
                        // e-commerce or POS support.
                        terminalIsCard = item.Terminal.Status == (int)TerminalConstants.TerminalStatus.Enabled && 
                            (requestBankConfiguration.IsEcommerce || requestBankConfiguration.IsPos) && item.Terminal.IsCard;

                        // Wallet plus card gives Mixed, wallet alone gives DigitalWalletOnly, and
                        // card alone gives CardOnly; with no channel at all the row fails with
                        // PaymentChannelsDisabled.
                        int paymentMethod = (int)PaymentMethod.Mixed;

                        if ((terminalIsTahweel || terminalIsmVisa) && (terminalIsCard))
                        {
                            paymentMethod = (int)PaymentMethod.Mixed;
                        }
                        else if ((terminalIsTahweel || terminalIsmVisa) && !terminalIsCard)
                        {
                            paymentMethod = (int)PaymentMethod.DigitalWalletOnly;
                        }
                        else if (terminalIsCard && !terminalIsTahweel && !terminalIsmVisa)
                        {
                            paymentMethod = (int)PaymentMethod.CardOnly;
                        }
                        else
                        {
                            throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.PaymentChannelsDisabled);
                        }
                        // The currency was checked against the same cached list during validation.
                        // The amount is rounded to that currency's decimal places with
                        // Math.Round's to-even rule, so "10.005" with 2 places becomes 10.00 and
                        // "10.015" becomes 10.02.
                        var orderCurrency = CacheManager.Instance.CurrencyList.FirstOrDefault(c => c.Id == Convert.ToInt32(item.Currency));
                        var requestObj = new InitiateOrderExternalReq
                        {
                            Amount = Math.Round(Convert.ToDecimal(item.Amount), orderCurrency.DecimalPlace),
                            BillerRefNumber = item.BillerRefNumber,
                            CallBackURL = item.CallBackUrl,
                            Currency = Convert.ToInt32(item.Currency),
                            ExpiryDateTime = item.ExpiryDateTime,
                            MerchantId = merchantDetails.MerchantId,
                            NotificationMethod = Convert.ToInt32(item.NotificationMethod),
                            NotificationValue = item.NotificationValue,
                            PayerName = item.PayerName,
                            TerminalId = Convert.ToInt64(item.TerminalId),
                            PaymentMethod = paymentMethod,
                            MerchantName = merchantDetails.MerchantName,
                            TerminalPublicKey = item.Terminal.WT_PublicKey,
                            IsCubeRequest = true,
                            MaxNumberOfPayment = Convert.ToInt32(item.MaxNumberOfPayment),
                            SMSSenderName = SMSSenderName,
                            EmailSenderAddress = EmailSenderAddress,
                            IsTahweel = terminalIsTahweel,
                            IsmVisa = terminalIsmVisa,
                            IsCard = terminalIsCard,
                            BankURL = bankURL,
                            Description = item.Message
                        };



                        // Must run after TerminalId and MerchantId are set, because the hash
                        // covers them.
                        requestObj = AddSecureToRequest(requestObj);

                        // A response without Success becomes a business exception, so the
                        // service's own message goes into the error file.
                        var serviceResponse = InvoiceCloudCommunicator.Instance.SendRequest<InitiateOrderExternalRes>(requestObj, InvoiceCloudCommunicatorServices.InitiateOrder);

                        if (!serviceResponse.Success)
                        {
                            throw new SOLRANEXBusinessException(serviceResponse.Message);
                        }

                        successCount++;
                    }
                    catch (SOLRANEXBusinessException bex)
                    {
                        faildCount++;
                        // The ticket returned by logging is written next to the row so the error
                        // file can be matched to the log. Business errors show their message,
                        // while other exceptions show only "Request Error".
                        long errorTicket = LogManager.LogException(bex, 0);
                        sb.AppendLine(string.Format("In Line Number: {0}, Error: {1}, ErrorTicket:{2}, Data:({3})", item.RowNumber, bex.Message, errorTicket, item.OriginalData));
                    }
                    catch (Exception ex)
                    {
                        faildCount++;
                        long errorTicket = LogManager.LogException(ex, 0);
                        sb.AppendLine(string.Format("In Line Number: {0}, Error: Request Error, ErrorTicket:{1}, Data:({2})", item.RowNumber,errorTicket, item.OriginalData));
                    }
                }
                #endregion
                // The error file is written when either pass produced errors, and the record
                // becomes Completed even if every order call failed.
                if (!string.IsNullOrWhiteSpace(sb.ToString()))
                {
                    DataUtility.SaveFile(strFILE_NAME, strLogFilePath, sb.ToString());
                    bulkOrder.ErrorFilePath = strLogFilePath + strFILE_NAME;
                }
                bulkOrder.Status = BulkUploadStatus.Completed.ToString();
                // Both counts are added to the values already on the record; failures include rows
                // rejected during validation.
                bulkOrder.FaildOrderCount += faildCount;
                bulkOrder.SuccessOrderCount += successCount;
                var UpdatedBulkOrderId2 = BulkOrderFileDBHelper.SaveBulkOrderFile(bulkOrder);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, 0);
                throw ex;
            }
        }
        /// <summary>
        /// Blank input is invalid; otherwise EmailAddressAttribute decides, and any exception it
        /// raises counts as invalid.
        /// </summary>
        public bool IsEmailValid(string email)
        {
            if (!string.IsNullOrWhiteSpace(email))
            {
                try
                {
                    return new EmailAddressAttribute().IsValid(email);
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }
        /// <summary>
        /// Reads the bank-specific ActiveSMSApi setting when a bank ID is given, and the global
        /// setting otherwise.
        /// </summary>
        private String ActiveSMSApi(long? bankId)
        {
            return bankId.HasValue ? Framework.Manager.SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ActiveSMSApi, bankId) : Framework.Manager.SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ActiveSMSApi);
        }
        /// <summary>
        /// Stamps the request with the local time as yyMMddHHmmss and hashes the timestamp,
        /// terminal ID and merchant ID (the merchant ID formatted with "0" as a whole number) with
        /// the shared secret. The same object is changed and returned.
        /// </summary>
        private InitiateOrderExternalReq AddSecureToRequest(InitiateOrderExternalReq requestObj)
        {
            string secretKey = InvoiceCloudCommunicatorConstants.INVSecretKey;

            requestObj.TxnDateTime = DateTime.Now.ToString("yyMMddHHmmss");

            Dictionary<string, string> dParam = new Dictionary<string, string>
            {
                { InvoiceCloudCommunicatorConstants.TxnDateTime, requestObj.TxnDateTime },
                { InvoiceCloudCommunicatorConstants.TerminalId, requestObj.TerminalId.ToString() },
                { InvoiceCloudCommunicatorConstants.MerchantId, requestObj.MerchantId.ToString("0") }
            };

            //encode message
            requestObj.hmac = InvoiceCloudCommunicator.Instance.GenerateRequestSecureHash(dParam, secretKey);
            return requestObj;
        }
        /// <summary>
        /// Accepts an optional http or https prefix, a host with at least one dot, then one or more
        /// allowed URL characters; "example.com/pay" passes and "localhost" fails.
        /// </summary>
        private bool IsUrlValid(string url)
        {
            string regex = @"^(?:http(s)?:\/\/)?[\w.-]+(?:\.[\w\.-]+)+[\w\-\._~:/?#[\]@!\$&'\(\)\*\+,;=.]+$";
            Regex r = new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return r.IsMatch(url);
        }
    }
}
