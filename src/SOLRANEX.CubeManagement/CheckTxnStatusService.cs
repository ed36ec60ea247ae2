using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages.PayLink;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.CubeManagement
{
    /// <summary>
    /// Whether a payment that a QR order of the merchant asked for was paid: the order is paid once a transaction was
    /// stored for it (an approved one; response code 0).
    /// </summary>
    public class CheckTxnStatusService : PayLinkOperationBase<CheckTxnStatusReq, CheckTxnStatusRes>
    {
        protected override void ExecuteInternal(CheckTxnStatusReq requestParameter, CheckTxnStatusRes responseParameter)
        {
            QROrder order = QROrderDBHelper.GetQROrder(requestParameter.TxnId);
            // An unknown order and another merchant's order get the same not-found reply.
            if (order == null || order.MerchantRefId != requestMerchant.MerchantRefId)
            {
                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TransactionNotFound);
                return;
            }

            responseParameter.MerchantReference = order.MerchantReference;
            // An order without a transaction still succeeds, with IsPaid and the transaction
            // fields left unset.
            if (order.TransactionId.HasValue)
            {
                TransactionData transaction = TransactionDBHelper.GetTransaction(order.TransactionId.Value);
                // A missing transaction row counts as unpaid, yet CubeTxnId still reports the
                // order's id.
                responseParameter.IsPaid = transaction != null && transaction.ResponseCode == 0;
                responseParameter.CubeTxnId = order.TransactionId.Value;
                responseParameter.Reference = transaction?.ExternalReceiptNo;
                responseParameter.Date = transaction?.Date;
            }
            responseParameter.Success = true;
        }
    }
}
