using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Framework.Definitions.Cube;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace Framework.Core
{
    /// <summary>
    /// Base of the terminal operations: each keeps the messages it exchanged (internal with the terminal, external
    /// with a host) and saves them with the exceptions it met as one communication log; a failed operation answers the
    /// response it filled, as the portal's do.
    /// </summary>
    public abstract class CubeOperationBase<T, R> : SOLRANEXOperationBase<T, R>
        where T : CubeRequestBase, new()
        where R : CubeResponseBase, new()
    {
        protected List<ExceptionDetails> ListExceptionDetails = new List<ExceptionDetails>();

        public string InternalRequest { get; set; }
        public string InternalResponse { get; set; }
        public string ExternalRequest { get; set; }
        public string ExternalResponse { get; set; }

        /// <summary>The communication log of the call: terminal, merchant, message type and format.</summary>
        public virtual CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog();
        }

        /// <summary>Keeps the request as the terminal sent it.</summary>
        protected void FillInternalRequest(T requestParameter)
        {
            InternalRequest = JsonConvert.SerializeObject(requestParameter);
        }

        /// <summary>
        /// Saves the messages of the call as a communication log (a new one, or the one whose Id is set), then the
        /// exceptions met, each with the log's id.
        /// </summary>
        protected void SaveCommunicationLogsAndExceptionLogs(CommunicationLog communicationLog, out long communicationLogId, object messageData = null)
        {
            communicationLogId = LogManager.LogCommunicationMessage(InternalRequest, InternalResponse, ExternalRequest, ExternalResponse,
                communicationLog.TransactionLogId ?? 0, communicationLog.TerminalNodeId, communicationLog.MerchantRefId,
                communicationLog.MessageTypeId, communicationLog.MessageFormatId, communicationLog.BatchId ?? 0,
                communicationLog.RequestDateTime, communicationLog.Id, communicationLog.ServiceName ?? GetType().Name);
            foreach (var exceptionDetails in ListExceptionDetails)
                LogManager.LogException(exceptionDetails.Exception, communicationLogId);
            ListExceptionDetails.Clear();
        }

        /// <summary>Stores a payment that the terminal took outside the card hosts (cash, bills, invoices); returns its id.</summary>
        protected long StoreCashTransaction(long amount, Merchant merchant, Terminal terminal, string referenceNumber, string mobileNumber = null,
            string extraInformation = null, string invoiceNumber = null, string systemTraceNumber = null, string cardHolderName = null,
            string maskedCard = null, string authorizationCode = null, TransactionTypeLookup transactionType = TransactionTypeLookup.Cash,
            string orderId = null, int? currencyCode = null)
        {
            return TransactionDBHelper.SaveTransaction(new Transaction
            {
                Date = DateTime.Now,
                Amount = amount,
                CurrencyId = (short?)currencyCode,
                MerchantRefId = merchant?.MerchantRefId,
                MerchantId = merchant?.MerchantId,
                MerchantName = merchant?.MerchantName,
                TerminalNodeId = terminal?.NodeId,
                TerminalId = terminal?.TerminalId ?? 0,
                TerminalTypeId = terminal?.TerminalTypeId ?? 0,
                ExternalReceiptNo = referenceNumber,
                Mobile = mobileNumber,
                ExtraInformation = extraInformation,
                InvoiceNumber = invoiceNumber,
                STAN = systemTraceNumber,
                CardHolderName = cardHolderName,
                CardNo = maskedCard,
                AuthCode = authorizationCode,
                ResponseCode = 0,
                TxnTypeId = (int)transactionType,
                OrderId = orderId
            });
        }

        protected override bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            ListExceptionDetails.Add(new ExceptionDetails(ex));
            SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out long communicationLogId);
            return true;
        }
    }
}
