/*
 * Gathers the middleware's shared strings as constants: user-facing error and status messages,
 * request and audit field names, composite format strings and one key read from configuration.
 * Callers compare, format or return these texts, so each value is part of the contract with
 * whatever reads it. The tests match OnlyWaitingApprovalPipelineCanSelect exactly. Const values
 * are compiled into every assembly that uses them, so changing one means rebuilding those
 * assemblies. SenderName and TerminalSecretKey are the two members read at run time instead.
 */
namespace Common.Constants
{
    /// <summary>
    /// Messages, request field names and fixed values of the middleware.
    /// </summary>
    public static class MwServerConstants
    {
        /// <summary>
        /// The name starts with an underscore because a C# identifier cannot begin with a digit,
        /// and callers refer to it by this exact name.
        /// </summary>
        public const string _3DSHostNotExist = "The 3-D Secure host does not exist.";
        public const string AcquirerFeesManagement = "Acquirer Fees Management";
        public const string Address = "Address";
        public const string AggregatorMerchantLimitBiggerThenSubMerchant = "The aggregator limit must be bigger than the sub merchant limit.";
        public const string AuthorizationError = "Authorization failed.";
        public const string BankAccount = "The bank account is missing.";
        public const string BankConfigurationMissing = "The bank configuration is missing.";
        /// <summary>
        /// Members whose value repeats their own name, such as BatchID, MID or TID, are field or
        /// parameter names rather than messages. They match only with this exact spelling, so
        /// renaming a value changes what it matches.
        /// </summary>
        public const string BatchID = "BatchID";
        public const string BillingReport = "Billing Report";
        public const string CardAcceptorIDcode = "CardAcceptorIDcode";
        public const string CardAcceptorTerminalID = "CardAcceptorTerminalID";
        public const string CategoryCodesMustNotDuplicated = "A merchant category code can belong to one group only.";
        public const string CheckWalletNumberError = "The wallet number could not be checked.";
        public const string CityId = "CityId";
        public const string CodeTag = "CodeTag";
        public const string CodeTagManagement = "CodeTagManagement";
        /// <summary>
        /// A single comma held as text. The tests build SaveApprovalBatchReq.TxnList the same way,
        /// joining transaction ids with ",".
        /// </summary>
        public const string Comma = ",";
        public const string CreateAPIKeyError = "The API key could not be created.";
        public const string CreateAPIUserError = "The API user could not be created.";
        public const string CyberSourceNotExist = "The CyberSource account does not exist.";
        public const string DateIntervalNumberError = "DateInterval";
        public const string DateTimeLocalTrxn = "DateTimeLocalTrxn";
        public const string EmailToMissing = "The recipient e-mail is missing.";
        public const string EPGNotExist = "The EPG account does not exist.";
        /// <summary>
        /// This is a two-character string, so compare it with other response codes as text rather
        /// than as a number.
        /// </summary>
        public const string ErrorResponseCode = "96";
        /// <summary>
        /// Takes one argument: string.Format(ErrorTicketFormat, 42) gives "Error ticket 42".
        /// </summary>
        public const string ErrorTicketFormat = "Error ticket {0}";
        public const string ExpiredTransaction = "The transaction has expired.";
        public const string FeesManagement = "Fees Management";
        public const string FetchType = "FetchType";
        public const string FullName = "FullName";
        public const string GroupNameAlreadyExist = "A group with this name already exists.";
        public const string GroupNotExistInBank = "The group does not exist in the bank.";
        public const string HostError = "The host answered with an error.";
        public const string HostNotExist = "The host does not exist.";
        public const string Index = "Index";
        public const string InvalidAmount = "Invalid amount.";
        public const string InvalidBankId = "Invalid bank id.";
        public const string InvalidBatch = "Invalid batch.";
        public const string InvalidDigiQrTerminal = "Invalid digital QR terminal.";
        public const string InvalidGroupId = "Invalid group id.";
        public const string InvalidMerchant = "Invalid merchant.";
        public const string InvalidMerchantBank = "The merchant does not belong to the bank.";
        public const string InvalidMerchantBranchId = "Invalid merchant branch id.";
        public const string InvalidMerchantId = "Invalid merchant id.";
        public const string InvalidMerchantName = "Invalid merchant name.";
        public const string InValidMomoPayData = "Invalid MoMo Pay data.";
        public const string InvalidOrder = "Invalid order.";
        public const string InvalidPaymentMethod = "Invalid payment method.";
        public const string InvalidRequest = "Invalid request.";
        public const string InvalidSurveyData = "Invalid survey data.";
        public const string InvalidTerminal = "Invalid terminal.";
        public const string InvalidTerminalAquirerId = "Invalid terminal acquirer id.";
        public const string InvalidTerminalChannel = "Invalid terminal channel.";
        public const string InvalidTransactionRefundAmount = "Invalid refund amount.";
        /// <summary>
        /// These messages and InvalidUpdateSettlementMode mirror each other: each mode is refused a
        /// change while the other mode is on.
        /// </summary>
        public const string InvalidUpdateMaintenanceMode = "Maintenance mode cannot be changed while settlement mode is on.";
        public const string InvalidUpdateSettlementMode = "Settlement mode cannot be changed while maintenance mode is on.";
        public const string InvalidUpdateSystemMode = "The system mode cannot be changed.";
        public const string MakerUserName = "MakerUserName";
        public const string MerchantCategoryCode = "MerchantCategoryCode";
        public const string MerchantId = "MerchantId";
        public const string MerchantName = "MerchantName";
        public const string MerchantNotExistsError = "The merchant does not exist.";
        public const string MerchantNotInvoice = "The merchant is not enabled for invoices.";
        public const string MerchantNotPM = "The merchant is not enabled for payment methods.";
        public const string MerchantNotWallet = "The merchant is not enabled for wallets.";
        public const string MerchRefNumberError = "Invalid merchant reference number.";
        public const string MessageBodyMissing = "The message body is missing.";
        public const string MessageTypeID = "MessageTypeID";
        public const string MID = "MID";
        public const string MobileNumber = "MobileNumber";
        public const string MobileNumberNotAvailable = "The mobile number is not available.";
        public const string MPGSNotExist = "The MPGS account does not exist.";
        public const string MwtxConnected = "Connected";
        public const string NID = "NID";
        public const string NoAvailableMVisaDataExceedRange = "No mVisa data is available: the range is exhausted.";
        public const string NotAggregator = "The merchant is not an aggregator.";
        public const string NotAuthorized = "Not authorized.";
        public const string NotValidAquirerId = "The acquirer id is not valid.";
        public const string NotValidMerchantId = "The merchant id is not valid.";
        public const string NotValidMerchantName = "The merchant name is not valid.";
        /// <summary>
        /// A bulk request that selects a pipeline which is no longer waiting returns exactly this
        /// text as its single error, and the tests compare it word for word.
        /// </summary>
        public const string OnlyWaitingApprovalPipelineCanSelect = "Only requests waiting for approval can be selected.";
        public const string OrderId = "OrderId";
        public const string POSEntryModeNotDefined = "The POS entry mode is not defined.";
        public const string ProcessingCode = "ProcessingCode";
        public const string ReachedMaximumOfDailyLimitEditMerchant = "The daily limit of merchant edits is reached.";
        /// <summary>
        /// Takes two arguments, the base and the receipt key. With "X" and 7 this gives
        /// "X/Receipt/7", and ReceiptShortURLFormat gives "X/r/7". A base ending in a slash would
        /// give a double slash.
        /// </summary>
        public const string ReceiptLongURLFormat = "{0}/Receipt/{1}";
        public const string ReceiptShortURLFormat = "{0}/r/{1}";
        public const string ReferenceNumber = "ReferenceNumber";
        public const string RequestAlreadyExecuted = "The request was already executed.";
        /// <summary>
        /// Takes one argument, the text naming the failing fields: with "MID, TID" it reads
        /// "Required fields are missing or invalid: MID, TID".
        /// </summary>
        public const string RequestFieldsRequiredError = "Required fields are missing or invalid: {0}";
        public const string ResponseCodeError = "The host answered with an error response code.";
        public const string RRN = "RRN";
        public const string SecureHash = "SecureHash";
        public const string SecureHashError = "Invalid secure hash.";
        /// <summary>
        /// SenderName is a static field, not a const. It is read at run time, any code can reassign
        /// it, and it cannot appear where C# needs a constant, such as a switch case or an
        /// attribute argument.
        /// </summary>
        public static string SenderName = "SenderName";
        public const string ServerConnectionError = "The server could not be reached.";
        public const string ServiceCode = "ServiceCode";
        public const string SignitaureData = "SignitaureData";
        /// <summary>
        /// Each Suggested* format puts its one argument after the label: SuggestedWebTerminal with
        /// 3 gives "Web Terminal 3".
        /// </summary>
        public const string SuggestedDigitalQRName = "Digital QR {0}";
        public const string SuggestedVPOSTerminal = "VPOS Terminal {0}";
        public const string SuggestedWebTerminal = "Web Terminal {0}";
        public const string SystemModeValue = "SystemModeValue";
        public const string TerminalId = "TerminalId";
        public const string TerminalNotExistsError = "The terminal does not exist.";
        public const string TerminalNotFound = "Terminal not found.";
        public const string TerminalNotMerchant = "The terminal does not belong to the merchant.";
        /// <summary>
        /// Reads the TerminalSecretKey app setting on every access rather than caching it. When the
        /// configuration file has no such key, ConfigurationManager.AppSettings returns null, so
        /// callers receive null.
        /// </summary>
        public static string TerminalSecretKey { get { return System.Configuration.ConfigurationManager.AppSettings["TerminalSecretKey"]; } }
        public const string TID = "TID";
        public const string TokenizationSecretKey = "B79EE95D9338CCFDA8C49871219D184E";
        public const string TransactionAlreadyConfirmed = "The transaction is already confirmed.";
        public const string TransactionAlreadyRefunded = "The transaction is already refunded.";
        public const string TransactionAmountError = "Invalid transaction amount.";
        public const string TxnDateTime = "TxnDateTime";
        public const string TxnRefNumberError = "Invalid transaction reference number.";
        public const string TxState = "TxState";
        public const string UPGAccountDataAlreadyExists = "The UPG account data already exists.";
        public const string UPGBillingReport = "UPG Billing Report";
        public const string UPGFeesManagement = "UPG Fees Management";
        public const string VPOSTerminalDelete = "The VPOS terminal cannot be deleted.";

        // The jobs the PWMS wallet host calls (PWMSService)
        public const string AmountTrxn = "AmountTrxn";
        public const string Password = "Password";
        public const string PushNotificationFailed = "The notice could not be pushed to every device of the merchant.";
        /// <summary>
        /// Takes one argument, which is placed before the final period. After a refused debit, the
        /// tests look for the words "balance refuses" from this text in
        /// ApprovalPipelineErrors.MessageError.
        /// </summary>
        public const string ShadowBalanceRefused = "The merchant's balance refuses the transaction: {0}.";
        public const string WrongPassword = "The password is not the password of a user of the merchant.";

        // The terminal's card transactions (ExecuteTransaction)
        public const string NoTransactionRoute = "No transaction route for the card.";
        public const string NoHostAdapter = "No adapter for the message format of the host.";
        /// <summary>
        /// PAN is a field name like the others, not a message.
        /// </summary>
        public const string PAN = "PAN";
        // The NPS/NPG switch login (NPSService)
        public const string NPGNotLoggedIn = "The NPG switch did not accept the sign-on.";
    }
}
