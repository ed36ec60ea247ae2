/*
 * Handles a request-to-pay call. ValidateRequest checks the input and stores the merchant and
 * terminal in fields, and Execute reads them from there. Execute builds an ISO QR payload from the
 * merchant, terminal and amount. It then signs a send-request-to-pay message with a hash of the
 * mobile number, merchant id and channel, and sends it through the PWMS communicator. The response
 * carries the QR, merchant name and time in every case that reaches the reply, but the wallet's
 * transaction and receiver details only when the host reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages.PWMS;
using Framework.Definitions;
using Framework.Manager;
using MeezaDigitalIntegrationAdapter.QRParser;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;

namespace Framework.Core
{
    /// <summary>
    /// The generic service closed over the plain request and response types.
    /// </summary>
    public class R2PService : R2PService<R2PReq, R2PRes>
    {
    }

    /// <summary>
    /// A request to pay: the merchant's terminal asks a wallet (by mobile number) to pay an amount. The payment's QR
    /// code is composed for the merchant and terminal, and the request goes to the PWMS wallet host, which answers
    /// with its transaction and the receiver's wallet.
    /// </summary>
    public class R2PService<T, R> : TransformOperationBase<T, R>
        where T : R2PReq, new()
        where R : R2PRes, new()
    {
        /// <summary>
        /// Set by ValidateRequest and read by Execute on the same instance.
        /// </summary>
        private Merchant merchant;
        private Terminal terminal;

        /// <summary>A terminal's request: the caller names its merchant and terminal, not a portal session.</summary>
        public override bool AllowAnonymous
        {
            get { return true; }
        }

        protected override void ValidateRequest(T requestParameter)
        {
            decimal merchantId, terminalId;
            // Ids that are not numbers are a system error for a malformed request, unlike the
            // business errors below.
            if (!decimal.TryParse(requestParameter.MerchantId, out merchantId) || !decimal.TryParse(requestParameter.TerminalId, out terminalId))
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            if (string.IsNullOrWhiteSpace(requestParameter.MobileNumber))
                throw new SOLRANEXBusinessException(MwServerConstants.MobileNumberNotAvailable);
            // Fails only when both amounts are zero or less; one positive amount is enough.
            if (requestParameter.Amount <= 0 && requestParameter.AmountTrxn <= 0)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidAmount);
            merchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId);
            if (merchant == null)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantId);
            terminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            // A deleted terminal is refused the same way as a missing one.
            if (terminal == null || terminal.IsDeleted)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidTerminal);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Amount takes precedence over AmountTrxn. For example, Amount 0 and AmountTrxn 12.5
            // gives 12.5, which the QR shows as "12.50" in invariant culture. A category code of
            // 742 becomes "0742", and a missing one "0000".
            decimal amount = requestParameter.Amount > 0 ? requestParameter.Amount : requestParameter.AmountTrxn;
            var qrData = new QRData(false)
            {
                MerchantCategoryCode = merchant.CategoryCodeId.GetValueOrDefault().ToString("D4"),
                TransactionCurrency = QRConstants.TransactionCurrency,
                TransactionAmount = amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                CountryCode = QRConstants.CountryCode,
                MerchantName = merchant.MerchantName,
                AdditionalDataFieldTemplate = new AdditionalDataFieldTemplate
                {
                    BillNumber = requestParameter.BillNumber,
                    StoreLabel = merchant.MerchantId.ToString("0"),
                    TerminalLabel = terminal.TerminalId.ToString("0")
                }
            };
            // The city stays unset when the merchant has no state or the state is not in the
            // cached list.
            if (merchant.StateId.HasValue)
                qrData.MerchantCity = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == merchant.StateId.Value)?.Name;
            string isoQr = Parser.ComposeQRISO(qrData, true);

            // MobileTransactionId is the local time written as yyMMddHHmmssfff digits and parsed
            // as a long.
            var request = new SendRequestToPayReq
            {
                ChannelId = CubePwmsChannelId,
                To = requestParameter.MobileNumber,
                ISOQR = isoQr,
                MobileTransactionId = long.Parse(DateTime.Now.ToString("yyMMddHHmmssfff")),
                MerchantId = merchant.MerchantId.ToString("0"),
                ReceiverType = requestParameter.ReceiverType
            };
            // Only the mobile number, merchant id and channel go into the hash, keyed by the
            // SecureHashKeys names.
            var hashInput = new Dictionary<string, string>
            {
                { SecureHashKeys.MOBILENUMBER.ToString(), request.To },
                { SecureHashKeys.MID.ToString(), request.MerchantId },
                { SecureHashKeys.CHANNELID.ToString(), request.ChannelId.ToString() }
            };
            request.SecureHash = SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(hashInput), CubePwmsSecretKey);
            var response = PWMSCommunicator.Instance.SendRequest<SendRequestToPayRes>(request, PWMSCommunicatorActions.SendRequestToPay, requestParameter.RequestLanguage);

            responseParameter.ISOQR = isoQr;
            responseParameter.MName = merchant.MerchantName;
            responseParameter.TxnDate = DateTime.Now.ToString("yyyyMMddHHmmss");
            responseParameter.MerchantReference = requestParameter.TransactionReference;
            // A null or unsuccessful reply gives Failure with the host's message, or
            // InvalidRequest when there is none. TxnId and the receiver fields then stay unset.
            if (response == null || !response.Success)
            {
                responseParameter.Message = response?.Message ?? MwServerConstants.InvalidRequest;
                responseParameter.Success = SuccessEnum.Failure;
                return;
            }
            // The wallet's TxnId serves as both the transaction id and the system reference.
            responseParameter.TxnId = response.TxnId;
            responseParameter.SystemReference = response.TxnId;
            responseParameter.ReceiverAccountNumber = response.ReceiverAccountNumber;
            responseParameter.ReceiverName = response.ReceiverName;
            responseParameter.ReceiverScheme = response.ReceiverScheme;
            responseParameter.Message = response.Message;
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
