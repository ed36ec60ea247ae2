using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.Framework.core;
using Common.Message.CubeMessages.PayLink;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace Framework.Core
{
    /// <summary>
    /// Base of the payment-link (3-D Secure) operations: Execute loads the merchant and terminal of the request,
    /// runs ExecuteInternal, and saves the exchanged messages as one communication log.
    /// </summary>
    public abstract class PayLinkOperationBase<T, R> : SOLRANEXOperationBase<T, R>
        where T : PayLinkRequestBase, new()
        where R : PayLinkResponseBase, new()
    {
        protected long CurrCommunicationLog;
        protected Merchant requestMerchant;
        protected Terminal requestTerminal;
        /// <summary>The payment channels of the merchant; set by the operation that reads them.</summary>
        protected FetchMerchantChannelRes merchantChannel;

        public string ExternalRequest { get; set; }
        public string ExternalResponse { get; set; }
        public int MessageFormatId { get; set; }
        public int MessageTypeId { get; set; }

        protected abstract void ExecuteInternal(T requestParameter, R responseParameter);

        /// <summary>The request as the communication log keeps it.</summary>
        protected virtual string GetRequestForLog(T requestParameter)
        {
            return JsonConvert.SerializeObject(requestParameter);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            decimal merchantId, terminalId;
            if (decimal.TryParse(requestParameter.MerchantId, out merchantId))
                requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId);
            if (decimal.TryParse(requestParameter.TerminalId, out terminalId))
                requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            if (requestMerchant == null)
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            if (requestTerminal == null)
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            merchantChannel = new FetchMerchantChannel().ExecuteOperation(new FetchMerchantChannelReq { Merchant = requestMerchant });

            try
            {
                ExecuteInternal(requestParameter, responseParameter);
            }
            finally
            {
                CurrCommunicationLog = LogManager.LogCommunicationMessage(GetRequestForLog(requestParameter), JsonConvert.SerializeObject(responseParameter),
                    ExternalRequest, ExternalResponse, 0, requestTerminal.NodeId, requestMerchant.MerchantRefId, MessageTypeId, MessageFormatId,
                    0, requestParameter.DateTimeLocalTrxn, CurrCommunicationLog, GetType().Name);
            }
        }

        /// <summary>
        /// The HostID of the 3-D Secure gateway the merchant has an account at: its MPGS account's host, else its
        /// CyberSource account's, else the first EPG host; 0 where there is none.
        /// </summary>
        protected int ThreeDSHostId()
        {
            int? hostRefId = merchantChannel?.MPGSAccountId?.Select(a => (int?)a.HostRefId).FirstOrDefault()
                ?? merchantChannel?.CyberSourceAccountId?.Select(a => (int?)a.HostRefId).FirstOrDefault();
            var hosts = MWServer.Instance.HostsFactory.HostsList;
            var host = hostRefId.HasValue
                ? hosts.FirstOrDefault(h => h.HostRefId == hostRefId.Value)
                : merchantChannel?.EPGAccountId != null ? hosts.FirstOrDefault(h => h.MessageFormat == MessageFormat.EPG) : null;
            return host?.HostID ?? 0;
        }

        protected override bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            responseParameter.Success = false;
            if (ex is SOLRANEXException)
                responseParameter.Message = ex.Message;
            else
                responseParameter.Message = string.Format(MwServerConstants.ErrorTicketFormat, LogManager.LogException(ex, CurrCommunicationLog))
                    + ":" + GetErrorMessage(ErrorMessagesEnum.GeneralSystemError);
            return true;
        }
    }
}
