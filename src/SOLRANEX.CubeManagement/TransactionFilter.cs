/*
 * Answers a transaction lookup request from a terminal or merchant in one of three modes: by
 * retrieval reference number, the last transaction, or a paged date-interval search.
 * ValidateRequest checks the fields each mode needs. BeforeExecute then fills the internal
 * request, checks a secure hash over the request time and fetch type when that is enabled, and
 * loads the merchant and terminal, confirming they are linked. Execute reads the validity flag and
 * the loaded merchant and terminal, queries the database helpers, maps rows into
 * CubeTransactionData, serializes the response into InternalResponse and saves a communication
 * log. The instance fields carry state between these steps, so the three must run in that order on
 * one instance.
 */
namespace SOLRANEX.CubeManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using Common.Exceptions;
    using Common.Message;
    using Common.Message.CubeMessages;
    using Common.Message.TransactionMessages;
    using Framework.Core;
    using Framework.Manager;
    using SOLRANEX.DBHelper;
    using SOLRANEX.HostsCommunicatorEngine;
    using SOLRANEX.Security;
    using SOLRANEX.Utilities;
    using Newtonsoft.Json;

    /// <summary>
    /// Class  TransactionFilter 
    /// </summary>
    /// <typeparam name="T">T is TransactionFilterReq, TransactionFilterReqInfo object </typeparam>
    /// <typeparam name="R">R is TransactionFilterRes object</typeparam>
    public class TransactionFilter<T, R> : CubeOperationBase<T, R>
         where T : TransactionFilterReq, new()
         where R : TransactionFilterRes, new()
    {
        /// <summary>
        /// private variable currCommunicationLog
        /// private variable fro current communication log
        /// </summary>
        private long currCommunicationLog;

        /// <summary>
        /// Private variable isRequestValid to check if request is valid
        /// </summary>
        private bool isRequestValid;

        /// <summary>
        /// flag to store validation exception
        /// </summary>
        private Exception validationEx;

        /// <summary>
        /// parameter to store the Request Merchant
        /// </summary>
        private Merchant requestMerchant;

        /// <summary>
        /// parameter to store the Request Terminal
        /// </summary>
        private Terminal requestTerminal;

        #region Base Contract Methods
        /// <summary>
        /// Fill communication Log
        /// </summary>
        /// <param name="request">Request object parameter</param>
        /// <returns>Return CommunicationLog object</returns>      
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            // Merchant and terminal come from ValidateTerminalWithMerchant. Either stays null when
            // validation failed before they were loaded or no positive terminal id was sent, and
            // the log then carries null ids instead of throwing.
            CommunicationLog comLog = new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant == null ? (int?)null : requestMerchant.MerchantRefId,
                TerminalNodeId = requestTerminal == null ? (int?)null : requestTerminal.NodeId
            };
            return comLog;
        }

        /// <summary>
        /// Validate Request
        /// </summary>
        /// <param name="requestParameter">Request object parameter</param>
        protected override void ValidateRequest(T requestParameter)
        {
            // Checking Reqired Transaction Data
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        /// <summary>
        /// Validate that the terminal belongs to the merchant of a customer who is initiating the request
        /// </summary>
        /// <param name="requestParameter">Request </param>
        private void ValidateTerminalWithMerchant(T requestParameter)
        {
            // Both ids are converted to decimal for the lookup helpers. A terminal id of zero or
            // less skips every terminal check below, so only the merchant lookup is required.
            decimal requestTerminalId = Convert.ToDecimal(requestParameter.CardAcceptorTerminalID);
            decimal requestMerchId = Convert.ToDecimal(requestParameter.CardAcceptorIDcode);
            // Get Merchant
            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(requestMerchId, false);
            // A missing merchant throws a business exception. This runs from BeforeExecute with no
            // catch of its own, so the exception leaves BeforeExecute rather than becoming a
            // response code in Execute.
            if (requestMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            }

            if (requestTerminalId > 0)
            {
                // The terminal is kept in a field so that Execute's LAST branch can search by its
                // node id and FillCommunicationLogObj can log it.
                requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(requestTerminalId);
                if (requestTerminal == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
                }

                // Get Terminal-Merchant
                TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);

                // Validate Terminal-Merchant
                if (terminalMerchant == null)
                {
                    // A terminal that exists but has no link to this merchant's reference id is
                    // rejected with TerminalNotMerchant.
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
                }
            }
        }
        #endregion

        #region internal Methods
        /// <summary>
        /// BeforeExecute method fot Filter cube transaction
        /// </summary>
        /// <param name="requestParameter">Request object parameter</param>
        /// <param name="responseParameter">Response object parameter</param>
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                if (isRequestValid)
                {
                    // FillInternalRequest runs only for requests that passed the required-field
                    // checks.
                    this.FillInternalRequest(requestParameter);

                    // Hash checking is switched by the SecureHashEnabled configuration flag. When
                    // it is off, isRequestValid stays as ValidateRequest left it.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        isRequestValid = ValidateRequestSecureHash(requestParameter);
                    }
                }

                if (isRequestValid)
                {
                    // Merchant and terminal are loaded only when the field checks and any hash
                    // check passed. For invalid requests requestMerchant and requestTerminal
                    // therefore stay null.
                    ValidateTerminalWithMerchant(requestParameter);
                }
            }
        }

        /// <summary>
        /// Execute method for Filter Cube transactions 
        /// </summary>
        /// <param name="requestParameter">Request object parameter</param>
        /// <param name="responseParameter">Response object parameter</param>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // Stop the delegation chain in case of failed validations
                if (!isRequestValid)
                {
                    // validationEx, set by whichever validator failed, becomes the inner
                    // exception. The InvalidRequest message is what the catch below matches to
                    // choose the FetchTransactionInvalid text.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                List<TransactionData> transactionData = new List<TransactionData>();
                List<CubeTransactionData> cubeTransactionData = new List<CubeTransactionData>();
                // A terminal id of zero or less is passed to the RRN and LAST lookups as null
                // instead of a terminal value.
                decimal? requestTerminalId = null;
                if (requestParameter.CardAcceptorTerminalID > 0)
                {
                    requestTerminalId = requestParameter.CardAcceptorTerminalID;
                }

                #region TRRN

                // this transaction is initiated with RRN/ExternlReceiptNumber for retrieving txn         
                if (requestParameter.FetchType == FetchCubeTransactionType.TXN_BY_RRN)
                {
                    // The first attempt matches RetrievalRefNr as an RRN. ValidateRequiredFields
                    // demands a positive terminal id in this mode, so requestTerminalId is set for
                    // any request that got this far.
                    TransactionData txn = TransactionDBHelper.GetTransactionByRRN(requestParameter.RetrievalRefNr, requestTerminalId);

                    if (txn != null)
                    {
                        transactionData.Add(txn);
                    }
                    else
                    {
                        // try serach by external receipt number
                        txn = TransactionDBHelper.GetTransactionByExternalReceiptNumberAndTerminal(requestParameter.RetrievalRefNr, requestTerminalId);

                        // check if transaction is found or not and also exclude transactions which are derived from visa hosts
                        if (txn != null)
                        {
                            // A fallback hit is kept only if its host is in the running host list
                            // and does not use the VISA message format. A host missing from the
                            // list also drops the result.
                            HostsCommunicator host = MWServer.Instance.HostsFactory.HostsList.FirstOrDefault(x => x.HostRefId == txn.HostRefId);

                            if (host != null && host.MessageFormat != MessageFormat.VISA)
                            {
                                transactionData.Add(txn);
                            }
                        }

                        // Reached only when the RRN lookup found nothing. An empty list here means
                        // neither lookup gave a usable transaction, so the response carries a
                        // not-found message with TechnicalProblem, is logged, and Execute returns
                        // early.
                        if (!transactionData.Any())
                        {
                            responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TransactionNotFound);
                            responseParameter.RespCode = Convert.ToString((int)MWResponseCode.TechnicalProblem);
                            this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                            SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                            return;
                        }
                    }
                }
                #endregion
                #region Last

                else if (requestParameter.FetchType == FetchCubeTransactionType.LAST)
                {
                    TransactionData txn = null;
                    // The node-based search needs requestTerminal, which BeforeExecute loads only
                    // for a positive terminal id. Otherwise the search uses the merchant id code
                    // with the optional terminal id.
                    if (requestTerminalId != null && requestTerminal != null)
                    {
                        // with terminal id and merchant
                        txn = TransactionDBHelper.GetLastTransactionIncludeQR(requestMerchant.MerchantRefId, requestTerminal.NodeId);
                    }
                    else
                    {
                        txn = TransactionDBHelper.GetLastTransactionByMerchId(requestParameter.CardAcceptorIDcode, requestTerminalId);
                    }

                    if (txn != null)
                    {
                        transactionData.Add(txn);
                    }
                    else
                    {
                        // No last transaction gives the same not-found response and early return
                        // as the RRN branch.
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TransactionNotFound);
                        responseParameter.RespCode = Convert.ToString((int)MWResponseCode.TechnicalProblem);
                        this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                        SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                        return;
                    }
                }
                #endregion
                #region Date Interval

                else
                {
                    // Dates are parsed and the merchant is resolved here, so a malformed date
                    // string or an unknown merchant throws into the catch below and yields
                    // FetchTransactionError.
                    SearchTransactionByDateReq request = ComposeSearchTxnRequest(requestParameter);

                    List<SearchTransactionByDate> searchTransactions = TransactionDBHelper.SearchTransactionsByDate(request);

                    // The decimal fraction of the first row's currency is applied to every total,
                    // so all totals are converted as if in that one currency. With no rows the
                    // value is 0 and is not used.
                    int decimalFraction = searchTransactions != null && searchTransactions.Any() ? CurrencyManagement.GetDecimalFraction(searchTransactions.First().CurrencyId) : 0;

                    if (searchTransactions != null && searchTransactions.Any())
                    {
                        // Counts and amounts come only from the first row; the total fields on
                        // later rows are never read.
                        responseParameter.TotalCount = Convert.ToString(searchTransactions.First().TotalCount.ToString());
                        responseParameter.TotalCountApprovedSale = searchTransactions.First().TotalCountApprovedSale.ToString();
                        responseParameter.TotalAmntApprovedSale = Convert.ToString(AmountConverter.ConvertFromPiaster(searchTransactions.First().TotalAmntApprovedSale, decimalFraction));
                        responseParameter.TotalCountApprovedVoid = searchTransactions.First().TotalCountApprovedVoid.ToString();
                        responseParameter.TotalAmntApprovedVoid = Convert.ToString(AmountConverter.ConvertFromPiaster(searchTransactions.First().TotalAmntApprovedVoid, decimalFraction));
                        responseParameter.TotalCountApprovedRefund = searchTransactions.First().TotalCountApprovedRefund.ToString();
                        responseParameter.TotalAmntApprovedRefund = Convert.ToString(AmountConverter.ConvertFromPiaster(searchTransactions.First().TotalAmntApprovedRefund, decimalFraction));
                    }
                    else
                    {
                        // With no rows every total is set to the string 0, and these zeros stay in
                        // the serialized not-found response below.
                        responseParameter.TotalCount = Convert.ToString(0);
                        responseParameter.TotalCountApprovedSale = Convert.ToString(0);
                        responseParameter.TotalAmntApprovedSale = Convert.ToString(0);
                        responseParameter.TotalCountApprovedVoid = Convert.ToString(0);
                        responseParameter.TotalAmntApprovedVoid = Convert.ToString(0);
                        responseParameter.TotalCountApprovedRefund = Convert.ToString(0);
                        responseParameter.TotalAmntApprovedRefund = Convert.ToString(0);
                    }

                    if (searchTransactions != null && searchTransactions.Any())
                    {
                        // Rows are mapped with MapSearchTransactions, not MapTransaction, so
                        // amounts here exclude fees and tips and carry no currency suffix.
                        cubeTransactionData = MapSearchTransactions(searchTransactions);
                    }
                    else
                    {
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TransactionNotFound);
                        responseParameter.RespCode = Convert.ToString((int)MWResponseCode.TechnicalProblem);
                        this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                        SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                        return;
                    }
                }
                #endregion

                // Only the RRN and LAST branches fill transactionData. The date-interval branch
                // leaves it empty, so its cubeTransactionData is not overwritten.
                if (transactionData.Any())
                {
                    cubeTransactionData = MapTransaction(transactionData);
                    responseParameter.RespCode = Convert.ToString((int)MWResponseCode.Success);
                }

                // Only successful lookups reach this point. The communication log id returned by
                // the save is kept in currCommunicationLog.
                responseParameter.Transactions = cubeTransactionData;
                responseParameter.RespCode = Convert.ToString((int)MWResponseCode.Success);
                this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Empty;
                // Every exception ends as TechnicalProblem. This includes validation failures
                // routed through the throw above and database or parsing errors.
                responseParameter.RespCode = Convert.ToString((int)MWResponseCode.TechnicalProblem);

                // Invalid Request
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    // The match is on exact message text, so only exceptions whose message equals
                    // InvalidRequest get the invalid-request text.
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.FetchTransactionInvalid);
                }
                else
                {
                    // Other 
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.FetchTransactionError);
                }

                responseParameter.Message = errorMessage;
                this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The communication log is saved before the exception is logged, so that its id,
                // returned in currCommunicationLog, can link the two records.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // A positive id from the exception log is prefixed to the message through
                // ErrorTicketFormat. InternalResponse was serialized before this, so it keeps the
                // unprefixed message, while the copy logged below has the prefix.
                long transactionLogId = LogManager.LogException(ex, currCommunicationLog);
                if (transactionLogId > 0)
                {
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, transactionLogId) + ":" + errorMessage;
                    responseParameter.Message = errorMessage;
                    if (currCommunicationLog > 0)
                    {
                        // The prefixed response is encrypted with RC5DataEncryption and attached
                        // as the response message of the saved communication log. The request log
                        // id is passed as 0.
                        string encResponse = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));

                        long communLogId = currCommunicationLog;
                        long txnReqLogId = 0;
                        LogManager.LogCommunicationMessageAsync(null, encResponse, null, null, txnReqLogId, null, null, null, null, 0, null, communLogId);
                    }
                }
            }
        }

        /// <summary>
        /// maps the transaction data to cube transaction
        /// </summary>
        /// <param name="searchTransactions">Transactions found by the date search</param>
        /// <returns>Returns the list of cube transactions</returns>
        private List<CubeTransactionData> MapSearchTransactions(List<SearchTransactionByDate> searchTransactions)
        {
            int decimalFraction;
            List<CubeTransactionData> cubeTransactionData = new List<CubeTransactionData>();
            CubeTransactionData txn;

            // A null list yields an empty result instead of an exception.
            if (searchTransactions != null)
            {
                foreach (SearchTransactionByDate transactionData in searchTransactions)
                {
                    // The decimal fraction is looked up per row, so each row's amount uses its own
                    // currency, unlike the totals in Execute.
                    decimalFraction = CurrencyManagement.GetDecimalFraction(transactionData.CurrencyId);

                    txn = new CubeTransactionData();

                    decimal transactionAmount = 0;

                    // Amount is nullable and is round-tripped through text. With no value, or if
                    // parsing fails, the amount stays 0.
                    if (transactionData.Amount.HasValue)
                        decimal.TryParse(transactionData.Amount.ToString(), out transactionAmount);

                    // Only the base amount is converted, and it is written as a bare number with
                    // no currency or fixed decimal format.
                    txn.Amnt = Convert.ToString(AmountConverter.ConvertFromPiaster(transactionAmount, decimalFraction));
                    txn.CardNo = transactionData.CardNo ?? String.Empty;
                    // ResponseCode 0 shows Approved; every other code shows Declined.
                    txn.Status = transactionData.ResponseCode == 0 ? "Approved" : "Declined";
                    // The search row is cast to TransactionData to read its Currency.
                    txn.Currency = ((TransactionData)transactionData).Currency;

                    // host is null when the row's HostRefId is not in the running host list, and
                    // that case is treated like H2H below.
                    HostsCommunicator host = MWServer.Instance.HostsFactory.HostsList.FirstOrDefault(x => x.HostRefId == transactionData.HostRefId);
                    txn.TransType = CacheManager.Instance.WrapTransactionTypeName(transactionData.TxnTypeId, RequestLanguage);

                    // Card type is taken from the first digit only: 4 gives VISA, 5 gives
                    // MASTERCARD, and anything else leaves CardType unset.
                    if (!string.IsNullOrEmpty(transactionData.CardNo) && transactionData.CardNo.StartsWith("4"))
                    {
                        txn.CardType = "VISA";
                    }
                    else if (!string.IsNullOrEmpty(transactionData.CardNo) && transactionData.CardNo.StartsWith("5"))
                    {
                        txn.CardType = "MASTERCARD";
                    }

                    // With an RRN, the receipt number is the external receipt number and STAN is
                    // filled. Without one, STAN becomes the receipt number, the STAN field stays
                    // unset, and RRN is derived from the external receipt number.
                    if (transactionData.RRN.HasValue)
                    {
                        txn.ReceiptNo = transactionData.ExternalReceiptNo;
                        txn.STAN = transactionData.STAN;
                        txn.RRN = transactionData.RRN.ToString();
                    }
                    else
                    {
                        txn.ReceiptNo = transactionData.STAN;
                        if (host == null || host.MessageFormat == MessageFormat.H2H)
                        {
                            string externalReceiptNumber = transactionData.ExternalReceiptNo;
                            // For unknown or H2H hosts, a 36-character external receipt number is
                            // cut to its last 6 characters, which is Substring(30). Any other
                            // length, including empty, is copied whole.
                            if (!string.IsNullOrWhiteSpace(externalReceiptNumber) && externalReceiptNumber.Length == 36)
                            {
                                txn.RRN = externalReceiptNumber.Substring(externalReceiptNumber.Length - 6);
                            }
                            else
                            {
                                txn.RRN = transactionData.ExternalReceiptNo;
                            }
                        }
                        else
                        {
                            txn.RRN = transactionData.ExternalReceiptNo;
                        }
                    }
                    cubeTransactionData.Add(txn);
                }
            }
            return cubeTransactionData;
        }

        /// <summary>
        /// mapping for TransactionData to CubeTransactionData 
        /// </summary>
        /// <param name="transactions">Transactions to map</param>
        /// <returns>Returns the list of cube transactions</returns>
        private List<CubeTransactionData> MapTransaction(List<TransactionData> transactions)
        {
            int decimalFraction;
            string format;
            List<CubeTransactionData> cubeTransactionData = new List<CubeTransactionData>();
            CubeTransactionData txn;

            foreach (var transactionData in transactions)
            {
                // Null entries are skipped, so the result can be shorter than the input.
                if (transactionData != null)
                {
                    decimalFraction = CurrencyManagement.GetDecimalFraction(transactionData.CurrencyId);
                    // For a fraction of 2 the format is N2, which gives two decimals with group
                    // separators in the current culture.
                    format = "N" + decimalFraction.ToString();
                    txn = new CubeTransactionData();

                    // The displayed amount adds fee and tip to the base amount and treats missing
                    // parts as 0. For example, Amount 1000, FeeAmount 50 and no tip give 1050
                    // before conversion.
                    var transactionAmount = (transactionData.Amount ?? 0) + (transactionData.FeeAmount ?? 0) + (transactionData.TipAmount ?? 0);

                    // The converted amount is formatted with the currency appended after a space.
                    txn.Amnt = string.Format("{0:" + format + "} {1}", AmountConverter.ConvertFromPiaster(transactionAmount, decimalFraction), transactionData.Currency);
                    txn.CardNo = transactionData.CardNo ?? String.Empty;
                    txn.Status = transactionData.ResponseCode == 0 ? "Approved" : "Declined";
                    txn.Currency = transactionData.Currency;

                    HostsCommunicator host = MWServer.Instance.HostsFactory.HostsList.FirstOrDefault(x => x.HostRefId == transactionData.HostRefId);
                    txn.TransType = CacheManager.Instance.WrapTransactionTypeName(transactionData.TxnTypeId, RequestLanguage);

                    // Card type follows the same first-digit rule as MapSearchTransactions. Here
                    // whitespace-only numbers are skipped too, while the search mapper skips only
                    // null or empty ones.
                    if (!string.IsNullOrWhiteSpace(transactionData.CardNo))
                    {
                        if (transactionData.CardNo.StartsWith("4"))
                        {
                            txn.CardType = "VISA";
                        }
                        else if (transactionData.CardNo.StartsWith("5"))
                        {
                            txn.CardType = "MASTERCARD";
                        }
                    }

                    // Receipt number, STAN and RRN are chosen by the same rules as in
                    // MapSearchTransactions, including the 36-character cut for unknown or H2H
                    // hosts.
                    if (transactionData.RRN.HasValue)
                    {
                        txn.ReceiptNo = transactionData.ExternalReceiptNo;
                        txn.STAN = transactionData.STAN;
                        txn.RRN = transactionData.RRN.ToString();
                    }
                    else
                    {
                        txn.ReceiptNo = transactionData.STAN;

                        // MW visa or H2H
                        if (host == null || (host != null && host.MessageFormat == MessageFormat.H2H))
                        {
                            string externalReceiptNumber = transactionData.ExternalReceiptNo;

                            if (!string.IsNullOrWhiteSpace(externalReceiptNumber) && externalReceiptNumber.Length == 36)
                            {
                                txn.RRN = externalReceiptNumber.Substring(externalReceiptNumber.Length - 6);
                            }
                            else
                            {
                                txn.RRN = transactionData.ExternalReceiptNo;
                            }
                        }
                        else
                        {
                            txn.RRN = transactionData.ExternalReceiptNo;
                        }
                    }

                    cubeTransactionData.Add(txn);
                }
            }

            return cubeTransactionData;
        }

        /// <summary>
        /// Compose the search transaction request
        /// </summary>
        /// <param name="requestParameter">Request object parameter</param>
        /// <returns>returns SearchTransactionByDateReq</returns>
        private SearchTransactionByDateReq ComposeSearchTxnRequest(T requestParameter)
        {
            SearchTransactionByDateReq request = new SearchTransactionByDateReq();
            // Dates must match yyyyMMddHHmm exactly, or ParseExact throws and Execute turns the
            // error into FetchTransactionError. The null provider means the current culture's
            // format info is used.
            request.startDate = DateTime.ParseExact(requestParameter.DateFrom, "yyyyMMddHHmm", null);
            request.endDate = DateTime.ParseExact(requestParameter.DateTo, "yyyyMMddHHmm", null);

            decimal merchId;
            // The merchant id code is round-tripped through text. A parse failure leaves 0 and
            // skips the merchant filter.
            decimal.TryParse(requestParameter.CardAcceptorIDcode.ToString(), out merchId);

            if (merchId > 0)
            {
                // Local Merchant
                Merchant merchantLocal = MerchantDBHelper.GetMerchantByMerchantId(merchId, false);

                if (merchantLocal == null)
                {
                    // An unknown merchant throws a plain Exception carrying InvalidMerchantBank,
                    // not a business exception.
                    throw new Exception(MwServerConstants.InvalidMerchantBank);
                }

                // The search filters by the internal merchant reference and the bank, not by the
                // requested id code.
                request.MerchantRefID = merchantLocal.MerchantRefId;
                request.BankId = merchantLocal.BankId;
            }

            // The terminal filter is set only for a positive terminal id; otherwise TerminalID
            // keeps its default.
            if (requestParameter.CardAcceptorTerminalID > 0)
                request.TerminalID = requestParameter.CardAcceptorTerminalID;

            // Paging and sorting values are passed to the database search as received.
            request.DisplayLength = requestParameter.DisplayLength;
            request.DisplayStart = requestParameter.DisplayStart;
            request.SortCol = requestParameter.SortCol;
            request.SortDir = requestParameter.SortDir;

            return request;
        }

        /// <summary>
        /// Validates that all required fields are fullfiled
        /// </summary>
        /// <param name="requestParameter">Request object parameter</param>
        /// <returns>returns boolean</returns>
        private bool ValidateRequiredFields(TransactionFilterReq requestParameter)
        {
            // Each missing field adds a comma-prefixed constant. For example, an interval request
            // with merchant 0 and no DateTo builds ",MerchRefNumberError,DateIntervalNumberError",
            // which is trimmed of its leading comma for the message.
            string invalidRequiredFields = string.Empty;

            bool isRequestValid;
            try
            {
                // Fetch Type is retrived by TRRN
                if (requestParameter.FetchType == FetchCubeTransactionType.TXN_BY_RRN)
                {
                    // RRN mode needs both a reference number and a positive terminal id. If either
                    // is missing, it reports TxnRefNumberError.
                    if (string.IsNullOrEmpty(requestParameter.RetrievalRefNr) || requestParameter.CardAcceptorTerminalID <= 0)
                    {
                        invalidRequiredFields += "," + MwServerConstants.TxnRefNumberError;
                    }
                }

                // Fetch Type is for last valid transaction
                else if (requestParameter.FetchType == FetchCubeTransactionType.LAST)
                {
                    // LAST mode checks only for a positive merchant id code; the terminal is
                    // optional here.
                    if (requestParameter.CardAcceptorIDcode <= 0)
                    {
                        invalidRequiredFields = "," + MwServerConstants.TxnRefNumberError;
                    }
                }

                else
                {
                    // Fetch Type is based on interval

                    if (requestParameter.CardAcceptorIDcode <= 0)
                    {
                        invalidRequiredFields += "," + MwServerConstants.MerchRefNumberError;
                    }
                    // Empty date strings are caught here. Malformed but non-empty ones pass and
                    // fail later in ComposeSearchTxnRequest.
                    if (string.IsNullOrEmpty(requestParameter.DateFrom) || string.IsNullOrEmpty(requestParameter.DateTo))
                    {
                        invalidRequiredFields += "," + MwServerConstants.DateIntervalNumberError;
                    }
                }

                if (!string.IsNullOrWhiteSpace(invalidRequiredFields))
                {
                    invalidRequiredFields = invalidRequiredFields.Trim(',');
                    // The throw is caught just below, so a missing field does not leave this
                    // method as an exception.
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, invalidRequiredFields));
                }

                isRequestValid = true;
            }
            catch (Exception ex)
            {
                // The failure is kept in validationEx for Execute's inner exception and logged
                // with communication log id 0, since no log exists yet.
                validationEx = ex;
                LogManager.LogException(ex, 0);
                isRequestValid = false;
            }

            return isRequestValid;
        }

        /// <summary>
        /// Validates terminal id and request datetime
        /// </summary>
        /// <param name="terminalId">Terminal id is a request parameter</param>
        /// <param name="requestDateTime">Request Date Time of the request</param>
        /// <param name="communicationLogId">Communication log id used when logging the exception</param>
        /// <returns>Return boolean value</returns>
        private bool ValidateRequestReplay(string terminalId, string requestDateTime, long communicationLogId)
        {
            decimal terminalIdTransacted;
            bool isTransactionRequestReplayed;
            bool isRequestValid;

            try
            {
                // An unparsable terminal id leaves 0, which is still passed to the replay check.
                decimal.TryParse(terminalId, out terminalIdTransacted);

                // CheckRequestReplay decides from the terminal id and request time. A true result
                // becomes RequestAlreadyExecuted.
                isTransactionRequestReplayed = CommunicationLogDBHelper.CheckRequestReplay(terminalIdTransacted, requestDateTime);

                if (isTransactionRequestReplayed)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }

                isRequestValid = true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                // Unlike ValidateRequiredFields, the exception is logged against the communication
                // log id passed in.
                LogManager.LogException(ex, communicationLogId);
                isRequestValid = false;
            }

            return isRequestValid;
        }

        /// <summary>
        /// Validates secure hash parameter
        /// </summary>
        /// <param name="transaction">Request object of the request</param>
        /// <returns>Return boolean value</returns>
        private bool ValidateRequestSecureHash(TransactionFilterReq transaction)
        {
            bool isValid;
            try
            {
                // Only the local transaction time and the fetch type, as its integer value, are
                // signed. ComposeData sorts them by key and joins them as key=value pairs.
                Dictionary<string, string> requestParameters = new Dictionary<string, string>();
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                requestParameters.Add(MwServerConstants.FetchType, Convert.ToInt32(transaction.FetchType).ToString());

                string secureData = ComposeData(requestParameters);
                string secureHash = string.Empty;

                try
                {
                    // The hash uses the TerminalSecretKey constant, so a matching SecureHash
                    // requires the same two fields signed with the same key.
                    secureHash = SecureHash.GenerateSecureHash(secureData, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    // A generator failure is recorded and then replaced by SecureHashError. The
                    // outer catch records that second exception too, so both appear in
                    // ListExceptionDetails.
                    base.ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                // The comparison is exact, case-sensitive string equality, so a hash that differs
                // only in letter case fails.
                if (transaction.SecureHash != secureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }

                isValid = true;
            }
            catch (Exception ex)
            {
                // The failure is stored for Execute's inner exception and returned as false
                // instead of being thrown.
                this.validationEx = ex;
                this.ListExceptionDetails.Add(new ExceptionDetails(ex));
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// ComposeData 
        /// </summary>
        /// <param name="requestParameters">Rewquest Parameters</param>
        /// <returns>Return string data</returns>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            string data;
            // A null dictionary gives an empty string.
            if (requestParameters == null)
                return String.Empty;

            data = string.Empty;

            // Sorting by key makes the composed string independent of insertion order.
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> keyValuePair in requestParameters)
            {
                // Null, empty or whitespace-only values are left out entirely. For example, {b=2,
                // a=1, c=" "} becomes "a=1&b=2".
                if (keyValuePair.Value != null && keyValuePair.Value.Trim() != string.Empty)
                {
                    data = data + string.Format("{0}={1}&", keyValuePair.Key, keyValuePair.Value);
                }
            }

            // Trimming removes the separator left after the last pair.
            string result = data.Trim('&');

            return result;
        }
        #endregion
    }
}
