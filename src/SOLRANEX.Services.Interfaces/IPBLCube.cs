/*
 * Declares the terminal WCF contract, with message types from BEEMessages, CubeMessages,
 * CubeMessages.InvoiceCloudMessages and CubeMessages.PWMS. Most operations take one typed request
 * and return its response, but four Secure operations take and return a plain string instead.
 * Operation names default to method names, so renaming any method changes what clients call.
 */
using System.ServiceModel;
using Common.Message.BEEMessages;
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.CubeMessages.PWMS;

namespace SOLRANEX.Services.Interfaces
{
    /// <summary>The terminal (POS) service: card transactions, terminal jobs, wallet and invoice jobs.</summary>
    [ServiceContract]
    public interface IPBLCube
    {
        [OperationContract]
        ExecuteTransactionRes Execute(ExecuteTransactionReq posModel);

        [OperationContract]
        SignatureResponseModel UpdateSignature(TransactionSignature sig);

        [OperationContract]
        TerminalLoginResponse Login(TerminalLoginModel loginModel);

        [OperationContract]
        KeepAliveResponse KeepAlive(KeepAliveRequest keepAlive);

        [OperationContract]
        TransactionFilterRes FetchTransactions(TransactionFilterReq transactionFilterReq);

        /// <summary>
        /// The contract gives neither side of SecureKeepAlive, SecureLogin, SecureUpdateSignature
        /// or SecureExecute a type, so the string format is fixed only by the service and its
        /// clients. Each of these shares its base name with a typed operation above.
        /// </summary>
        [OperationContract]
        string SecureKeepAlive(string keepAlive);

        [OperationContract]
        string SecureLogin(string loginModel);

        [OperationContract]
        string SecureUpdateSignature(string sig);

        [OperationContract]
        string SecureExecute(string posModel);

        /// <summary>
        /// ExecutePM uses AlleRioReq and AlleRioRes, whose names do not follow the operation name.
        /// </summary>
        [OperationContract]
        AlleRioRes ExecutePM(AlleRioReq request);

        [OperationContract]
        ConfigFileConverterRes ConvertConfigFileToJson(ConfigFileConverterReq request);

        [OperationContract]
        FetchBillerServicesRes FetchBillerServices(FetchBillerServicesReq request);

        [OperationContract]
        CheckFeesRes CheckFees(CheckFeesReq request);

        [OperationContract]
        StartOTPTransferRes StartOTPTransfer(StartOTPTransferReq request);

        [OperationContract]
        ConfirmOTPTransferRes ConfirmOTPTransfer(ConfirmOTPTransferReq request);

        /// <summary>
        /// GenerateQR and CheckTxnStatus name their parameter posModel, as Execute does, but each
        /// takes its own request type.
        /// </summary>
        [OperationContract]
        GenerateQRRes GenerateQR(GenerateQRReq posModel);

        [OperationContract]
        CheckTxnStatusRes CheckTxnStatus(CheckTxnStatusReq posModel);

        [OperationContract]
        CheckBatchStatusRes CheckBatchStatus(CheckBatchStatusReq request);

        [OperationContract]
        FetchInvoiceRes FetchInvoice(FetchInvoiceReq request);

        [OperationContract]
        NotifyInvoiceRes NotifyInvoice(NotifyInvoiceReq request);

        [OperationContract]
        GetLastOrderRes GetLastOrder(GetLastOrderReq request);

        /// <summary>
        /// CancelPaymentOrder and ChangePaymentOrderStatus take and return the same types, so the
        /// operation called is the only difference in what a client sends.
        /// </summary>
        [OperationContract]
        CancelPaymentOrderRes CancelPaymentOrder(CancelPaymentOrderReq request);

        [OperationContract]
        CancelPaymentOrderRes ChangePaymentOrderStatus(CancelPaymentOrderReq request);

        [OperationContract]
        OrderStatusInqRes OrderStatusInq(OrderStatusInqReq request);

        [OperationContract]
        BEEServicesListRes UpdateServicesList(BEEServicesListReq request);

        [OperationContract]
        InvoicePaymentsSearchRes InvoicePaymentsSearch(InvoicePaymentsSearchReq request);

        /// <summary>
        /// GetOrder exchanges GetOrderDetailsReq for GetOrderDetailsRes, which are different types
        /// from the GetOrderDetailsRequest and GetOrderDetailsResponse of IMerchant.
        /// </summary>
        [OperationContract]
        GetOrderDetailsRes GetOrder(GetOrderDetailsReq request);

        [OperationContract]
        NotifyOrderPaymentRes NotifyOrderPayment(NotifyOrderPaymentReq request);

        [OperationContract]
        GetMerchantInvoiceBalanceRes GetMerchantInvoiceBalance(GetMerchantInvoiceBalanceReq request);

        [OperationContract]
        GetLastInvoiceTransactionRes GetLastInvoiceTransaction(GetLastInvoiceTransactionReq request);

        [OperationContract]
        SearchInvoiceTransactionsRes SearchInvoiceTransactions(SearchInvoiceTransactionsReq request);

        [OperationContract]
        GetLastInvoiceRes GetLastInvoice(GetLastInvoiceReq request);
    }
}
