/*
 * Exposes a set of service operations, each of which hands its typed request to the inherited
 * ExecuteOperation. The call names one CubeManagement operation type, then the request type, then
 * the response type. The four string-based Secure methods deserialize their input and call the
 * matching typed method on this class. They then serialize the result, and if any step throws they
 * log the exception and return null. The class declares no fields, so nothing is carried from one
 * call to the next.
 */
using Common.Message.BEEMessages;
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.CubeMessages.PWMS;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.Services.Interfaces;
using System;
using System.ServiceModel;

namespace SOLRANEX.Services.Cube
{
    /// <summary>
    /// Every method here is a thin pass-through, so behaviour changes belong in the operation types
    /// named in the generic arguments rather than in this class.
    /// </summary>
    public class CubeService : SOLRANEXCubeServiceBase, IPBLCube
    {

        #region Web Methods

        /// <summary>
        /// SecureExecute also ends up here, so any change to this routing affects both the typed
        /// and the string-based entry points.
        /// </summary>
        public ExecuteTransactionRes Execute(ExecuteTransactionReq posModel)
        {
            // The first type argument chooses the handler, so pairing a request type with the
            // wrong operation type silently sends the call elsewhere.
            return ExecuteOperation<ExecuteTransaction, ExecuteTransactionReq, ExecuteTransactionRes>(posModel);
        }

        public SignatureResponseModel UpdateSignature(TransactionSignature sig)
        {
            // The global:: prefix makes the name resolve from the root namespace rather than from
            // the enclosing SOLRANEX.Services.Cube namespace.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.UpdateSignature, TransactionSignature, SignatureResponseModel>(sig);
        }

        public TerminalLoginResponse Login(TerminalLoginModel loginModel)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.TerminalLogin, TerminalLoginModel, TerminalLoginResponse>(loginModel);
        }

        /// <summary>
        /// SecureKeepAlive routes through this method, so both entry points share one handler.
        /// </summary>
        public KeepAliveResponse KeepAlive(KeepAliveRequest keepAlive)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.KeepAlive, KeepAliveRequest, KeepAliveResponse>(keepAlive);
        }

        public TransactionFilterRes FetchTransactions(TransactionFilterReq transactionFilterReq)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.TransactionFilter, TransactionFilterReq, TransactionFilterRes>(transactionFilterReq);
        }

        /// <summary>
        /// Returns null for any failure: malformed input, an exception from KeepAlive, or a
        /// serialization error. A caller cannot tell these cases apart from the return value alone.
        /// </summary>
        public string SecureKeepAlive(string keepAlive)
        {
            try
            {
                // Bad input throws here, before KeepAlive runs, and control goes straight to the
                // catch block.
                KeepAliveRequest request = SOLRANEX.Utilities.Serlizer.Deserialize<KeepAliveRequest>(keepAlive);
                var response = KeepAlive(request);
                return SOLRANEX.Utilities.Serlizer.Serlize(response);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller receives null instead of
                // an exception.
                LogManager.LogException(ex, 0L, null);
                return null;
            }
        }

        /// <summary>
        /// Same deserialize, call, serialize pattern as SecureKeepAlive, wrapped around Login, and
        /// it also returns null on any exception.
        /// </summary>
        public string SecureLogin(string loginModel)
        {
            try
            {
                TerminalLoginModel request = SOLRANEX.Utilities.Serlizer.Deserialize<TerminalLoginModel>(loginModel);
                var response = Login(request);
                return SOLRANEX.Utilities.Serlizer.Serlize(response);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, 0L, null);
                return null;
            }
        }

        /// <summary>
        /// Wraps UpdateSignature in the same pattern, with the same null result on failure.
        /// </summary>
        public string SecureUpdateSignature(string sig)
        {
            try
            {
                TransactionSignature request = SOLRANEX.Utilities.Serlizer.Deserialize<TransactionSignature>(sig);
                var response = UpdateSignature(request);
                return SOLRANEX.Utilities.Serlizer.Serlize(response);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, 0L, null);
                return null;
            }
        }

        /// <summary>
        /// Wraps Execute in the same pattern, so it reaches the ExecuteTransaction operation
        /// through the typed method.
        /// </summary>
        public string SecureExecute(string posModel)
        {
            try
            {
                ExecuteTransactionReq request = SOLRANEX.Utilities.Serlizer.Deserialize<ExecuteTransactionReq>(posModel);
                var response = Execute(request);
                return SOLRANEX.Utilities.Serlizer.Serlize(response);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, 0L, null);
                return null;
            }
        }

        #endregion

        #region Payment Partner


        
        /// <summary>
        /// The method name and the operation name differ, so searching for ExecutePM will not find
        /// the handler type ExecuteAlleRio.
        /// </summary>
        public AlleRioRes ExecutePM( AlleRioReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.ExecuteAlleRio, AlleRioReq, AlleRioRes>(request);

        }

        #endregion

        public ConfigFileConverterRes ConvertConfigFileToJson(ConfigFileConverterReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.ExecuteConfigFileConverter, ConfigFileConverterReq, ConfigFileConverterRes>(request);
        }

        /// <summary>
        /// Sits outside the Invoice region, yet the handler comes from the CubeManagement.Invoice
        /// namespace.
        /// </summary>
        public FetchBillerServicesRes FetchBillerServices(FetchBillerServicesReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.FetchBillerServices, FetchBillerServicesReq, FetchBillerServicesRes>(request);
        }
        #region PWMS


        public CheckFeesRes CheckFees(CheckFeesReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.PWMS.CheckFees, CheckFeesReq, CheckFeesRes>(request);
        }

        /// <summary>
        /// Start and confirm are separate calls, and this class keeps no state between them.
        /// Anything that links a confirmation to its start must therefore travel in the request
        /// messages.
        /// </summary>
        public StartOTPTransferRes StartOTPTransfer(StartOTPTransferReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.PWMS.StartOTPTransfer, StartOTPTransferReq, StartOTPTransferRes>(request);
        }

        public ConfirmOTPTransferRes ConfirmOTPTransfer(ConfirmOTPTransferReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.PWMS.ConfirmOTPTransfer, ConfirmOTPTransferReq, ConfirmOTPTransferRes>(request);
        }

        /// <summary>
        /// The parameter is named posModel but carries a GenerateQRReq.
        /// </summary>
        public GenerateQRRes GenerateQR(GenerateQRReq posModel)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.PWMS.GenerateQR, GenerateQRReq, GenerateQRRes>(posModel);
        }

        public CheckTxnStatusRes CheckTxnStatus(CheckTxnStatusReq posModel)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.PWMS.CheckTxnStatus, CheckTxnStatusReq, CheckTxnStatusRes>(posModel);
        }

       
        #endregion

        #region BatchCheck
        /// <summary>
        /// Maps to the CheckBatchStatus operation, which lives outside the PWMS and Invoice
        /// namespaces.
        /// </summary>
        public CheckBatchStatusRes CheckBatchStatus(CheckBatchStatusReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.CheckBatchStatus, CheckBatchStatusReq, CheckBatchStatusRes>(request);
        }

        #endregion

        #region Invoice

        public FetchInvoiceRes FetchInvoice(FetchInvoiceReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.FetchInvoice, FetchInvoiceReq, FetchInvoiceRes>(request);
        }

        public NotifyInvoiceRes NotifyInvoice(NotifyInvoiceReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.NotifyInvoice, NotifyInvoiceReq, NotifyInvoiceRes>(request);
        }

        /// <summary>
        /// Get Last Order Status! 
        /// </summary>
        public GetLastOrderRes GetLastOrder(GetLastOrderReq request)
        {
            // The handler is GetTerminalLastOrder, not a type named after this method.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.GetTerminalLastOrder, GetLastOrderReq, GetLastOrderRes>(request);
        }

        /// <summary>
        /// Shares its request and response types with ChangePaymentOrderStatus. Only the operation
        /// type decides which of the two handles the call.
        /// </summary>
        public CancelPaymentOrderRes CancelPaymentOrder(CancelPaymentOrderReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.CancelPaymentOrder, CancelPaymentOrderReq, CancelPaymentOrderRes>(request);
        }
        /// <summary>
        /// Change Invoice Status 
        /// </summary>
        public CancelPaymentOrderRes ChangePaymentOrderStatus(CancelPaymentOrderReq request)
        {
            // Reuses the cancel message types, so any change to CancelPaymentOrderReq or
            // CancelPaymentOrderRes affects both methods.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.ChangePaymentOrderStatus, CancelPaymentOrderReq, CancelPaymentOrderRes>(request);
        }
        public OrderStatusInqRes OrderStatusInq(OrderStatusInqReq request)
        {
            // The handler type carries a Service suffix, unlike most of the other handlers in this
            // class.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.OrderStatusInqService, OrderStatusInqReq, OrderStatusInqRes>(request);
        }
        #endregion

        #region BEE

        public BEEServicesListRes UpdateServicesList(BEEServicesListReq request)
        {
            // The method is UpdateServicesList but the handler is UpdateServiceList, so the
            // spelling differs when searching.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.UpdateServiceList, BEEServicesListReq, BEEServicesListRes>(request);
        }
        #endregion


        public InvoicePaymentsSearchRes InvoicePaymentsSearch(InvoicePaymentsSearchReq request)
        {
            // Lies outside the Invoice region but still uses a handler from the Invoice namespace.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.InvoicePaymentsSearch, InvoicePaymentsSearchReq, InvoicePaymentsSearchRes>(request);
        }

        public GetOrderDetailsRes GetOrder(GetOrderDetailsReq request)
        {
            // The public name GetOrder maps to the GetOrderDetails operation.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.GetOrderDetails, GetOrderDetailsReq, GetOrderDetailsRes>(request);
        }

        public NotifyOrderPaymentRes NotifyOrderPayment(NotifyOrderPaymentReq request)
        {
            // Forwards to the Invoice NotifyOrderPayment handler. It is a separate call from
            // NotifyInvoice, with its own message types.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.NotifyOrderPayment, NotifyOrderPaymentReq, NotifyOrderPaymentRes>(request);
        }

        public GetMerchantInvoiceBalanceRes GetMerchantInvoiceBalance(GetMerchantInvoiceBalanceReq request)
        {
            // Forwards the balance request unchanged to the Invoice GetMerchantInvoiceBalance
            // handler.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.GetMerchantInvoiceBalance, GetMerchantInvoiceBalanceReq, GetMerchantInvoiceBalanceRes>(request);
        }

        public GetLastInvoiceTransactionRes GetLastInvoiceTransaction(GetLastInvoiceTransactionReq request)
        {
            // Forwards to GetLastInvoiceTransaction, a separate handler from GetLastInvoice below.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.GetLastInvoiceTransaction, GetLastInvoiceTransactionReq, GetLastInvoiceTransactionRes>(request);
        }

        public SearchInvoiceTransactionsRes SearchInvoiceTransactions(SearchInvoiceTransactionsReq request)
        {
            // Forwards the search request unchanged to the Invoice SearchInvoiceTransactions
            // handler.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.SearchInvoiceTransactions, SearchInvoiceTransactionsReq, SearchInvoiceTransactionsRes>(request);
        }

        public GetLastInvoiceRes GetLastInvoice(GetLastInvoiceReq request)
        {
            // Forwards to GetLastInvoice, a separate operation from GetLastInvoiceTransaction
            // above even though the names are close.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Invoice.GetLastInvoice, GetLastInvoiceReq, GetLastInvoiceRes>(request);
        }
    }
}
