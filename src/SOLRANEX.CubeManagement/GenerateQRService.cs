/*
 * Builds a dynamic merchant payment QR string for one amount. The merchant and terminal come from
 * inherited request state. Once the activity and amount checks pass, a QR order is stored first,
 * and its new id is written into the QR as the bill number. QR fields are then filled from the
 * merchant, the request and constants, and a wallet block is added when it applies. The parser
 * composes the final string, which is returned with the order id and a timestamp.
 */
using System;
using System.Globalization;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages.PayLink;
using Framework.Core;
using Framework.Manager;
using MeezaDigitalIntegrationAdapter.QRParser;
using SOLRANEX.DBHelper;

namespace SOLRANEX.CubeManagement
{
    /// <summary>
    /// A dynamic merchant QR code for one payment: the payment is kept as a QR order of the merchant and terminal
    /// (its id is the code's reference), and the code carries the amount, the merchant and, as the request asks, its
    /// Meeza Digital (Tahweel) wallet.
    /// </summary>
    public class GenerateQRService : PayLinkOperationBase<GenerateQRReq, GenerateQRRes>
    {
        protected override void ExecuteInternal(GenerateQRReq requestParameter, GenerateQRRes responseParameter)
        {
            // Either the merchant's terminals flag or this terminal's status blocks the request.
            // The response gets the inactive flag and message, and the method returns before
            // anything is stored.
            if (!requestMerchant.IsTerminalsActive || (TerminalStatus)requestTerminal.Status != TerminalStatus.Active)
            {
                responseParameter.InActiveMerchantOrTerminal = true;
                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalMerchantInactive);
                return;
            }
            // Zero and negative amounts are rejected after the activity check and before any order
            // is saved.
            if (requestParameter.Amount <= 0)
            {
                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.InvalidData);
                return;
            }

            var order = new QROrder
            {
                MerchantRefId = requestMerchant.MerchantRefId,
                TerminalNodeId = requestTerminal.NodeId,
                ReqTerminalNodeId = requestTerminal.NodeId,
                OrderId = requestParameter.OrderId,
                BillNumber = requestParameter.BillNumber,
                MerchantReference = requestParameter.MerchantReference,
                TransactionReference = requestParameter.TransactionReference,
                AdditionalDataField = requestParameter.PurposeOfTransaction
            };
            // The order is stored before the QR is built because its returned id becomes the bill
            // number inside the code and also the response TxnId.
            order.Id = QROrderDBHelper.SaveQROrder(order);

            var qrData = new QRData(false)
            {
                MerchantCategoryCode = requestMerchant.CategoryCodeId.GetValueOrDefault().ToString("D4"),
                TransactionCurrency = string.IsNullOrWhiteSpace(requestParameter.Currency) ? QRConstants.TransactionCurrency : requestParameter.Currency,
                TransactionAmount = requestParameter.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                CountryCode = QRConstants.CountryCode,
                MerchantName = requestMerchant.MerchantName,
                MerchantCity = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == requestMerchant.StateId.GetValueOrDefault())?.Name,
                AdditionalDataFieldTemplate = new AdditionalDataFieldTemplate
                {
                    BillNumber = order.Id.ToString(CultureInfo.InvariantCulture),
                    StoreLabel = requestMerchant.MerchantId.ToString("0"),
                    TerminalLabel = requestTerminal.TerminalId.ToString("0")
                }
            };
            // The wallet block is added only when the request asks for it, the merchant is
            // flagged, a wallet id exists and the wallet is found. Otherwise a plain QR is built
            // and IsTahweelQR is not set.
            if (requestParameter.TahweelQR && requestMerchant.IsTahweel && requestMerchant.WalletAccountId.HasValue)
            {
                WalletAccount wallet = WalletAccountDBHelper.GetWalletAccountById(requestMerchant.WalletAccountId.Value);
                if (wallet != null)
                {
                    qrData.MerchantAccountTahweelInfo = new MerchantAccountInformation
                    {
                        NetworkID = SysConfigurationManager.GetConfParameterValue(TahweelConstants.TahweelNetworkID),
                        MerchantID = string.IsNullOrWhiteSpace(wallet.MerchantIdTahweel) ? "002" + wallet.MobileNumber : wallet.MerchantIdTahweel
                    };
                    responseParameter.IsTahweelQR = true;
                }
            }

            responseParameter.ISOQR = Parser.ComposeQRISO(qrData, true);
            responseParameter.TxnId = order.Id;
            // Local server time as 14 digits, from year down to seconds, taken after the order was
            // saved.
            responseParameter.TxnDate = DateTime.Now.ToString("yyyyMMddHHmmss");
            responseParameter.MName = requestMerchant.MerchantName;
            responseParameter.MerchantReference = order.MerchantReference;
            responseParameter.Success = true;
        }
    }
}
