/*
 * Reads and writes transaction records through stored procedures. Each public method packs its
 * arguments into a Dapper DynamicParameters set and hands it, with a procedure from Procedures, to
 * DataAccessDapper. The mapped object, list or scalar comes back with little or no further
 * processing. Lookups use SelectSingleObject or SelectList, while totals, counts and writes use
 * ExecuteScalar; the update and save methods pass false as the first argument and every other call
 * passes true. SaveTransaction picks WrapeObjectUpdate or WrapeObjectInsert by the entity's ID,
 * and both wrappers take their parameter names from the static name fields at the top of the
 * class.
 */
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Common.Constants;
using Common.Message;
using SOLRANEX.Data;
using System.Data;
using Dapper;
using Common.Exceptions;
using SOLRANEX.Utilities;
using TransactionMessages = Common.Message.TransactionMessages;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// Every member is static and each method builds a fresh DynamicParameters object per call, so
    /// nothing carries over between calls except the parameter-name strings declared below. Those
    /// strings are read by both save wrappers, by the two byte-array converters and by the id-keyed
    /// lookups. When a procedure gains or renames a parameter, the name string and each wrapper
    /// that sends it have to change together, because the procedure receives its values under
    /// exactly these names.
    /// </summary>
    public class TransactionDBHelper
    {
        #region Using SPs
        /// <summary>
        /// The id of the table that we need to to update the reported state
        /// </summary>
        private static string ID = "@ID";
        /// <summary>
        /// The encrypted track 2 of the card used
        /// </summary>
        private static string EncryptedTrach2 = "@EncryptedTrach2";
        /// <summary>
        /// The date at which the transaction was done
        /// </summary>
        private static string Date = "@Date";
        /// <summary>
        /// The amount of the transaction
        /// </summary>
        private static string Amount = "@Amount";
        /// <summary>
        /// The CVV2 of the card used
        /// </summary>
        private static string CVV2 = "@CVV2";
        /// <summary>
        /// The ID of the acquirer
        /// </summary>
        private static string AcquirerID = "@AcquirerID";
        /// <summary>
        /// The name of the merchant
        /// </summary>
        private static string MerchantName = "@MerchantName";
        /// <summary>
        /// The mobile number of the user for the transaction
        /// </summary>
        private static string Mobile = "@Mobile";
        /// <summary>
        /// The number of the card
        /// </summary>
        private static string CardNo = "@CardNo";
        /// <summary>
        /// The email of the user
        /// </summary>
        private static string email = "@email";
        /// <summary>
        /// Signature image
        /// </summary>
        private static string signature = "@signature";
        /// <summary>
        /// Condition code for transaction
        /// </summary>
        private static string POSConditionCode = "@POSConditionCode";
        /// <summary>
        /// The number of the batch initiated
        /// </summary>
        private static string BatchNo = "@BatchNo";
        /// <summary>
        /// Is offline card pin is valid
        /// </summary>
        private static string isOfflinePinValid = "@isOfflinePinValid";
        /// <summary>
        /// Is online card pin is valid
        /// </summary>
        private static string isOnlinePinValid = "@isOnlinePinValid";
        /// <summary>
        /// Reference to the other bank
        /// </summary>
        private static string ISO = "@ISO";
        /// <summary>
        /// The id of the merchant who owns the transaction
        /// </summary>
        private static string MerchantRefID = "@MerchantRefID";
        /// <summary>
        /// The numeric result of the authentication
        /// </summary>
        private static string ResponseCode = "@ResponseCode";
        /// <summary>
        /// International certificate for the transaction
        /// </summary>
        private static string AuthCode = "@AuthCode";
        /// <summary>
        /// Reference number for the transaction
        /// </summary>
        private static string RRN = "@RRN";
        /// <summary>
        /// The date of the transaction on host system
        /// </summary>
        private static string HostDate = "@HostDate";
        /// <summary>
        /// The id of the terminal
        /// </summary>
        private static string TerminalID = "@TerminalID";
        /// <summary>
        /// The node number of the terminal
        /// </summary>
        private static string TerminalNodeId = "@TerminalNodeId";
        /// <summary>
        /// The currency id that used in the transaction
        /// </summary>
        private static string CurrencyID = "@CurrencyID";
        /// <summary>
        /// The method used for the transaction
        /// </summary>
        private static string TransactionMethodID = "@TransactionMethodID";
        /// <summary>
        /// Specifies the transaction type 1: Auth, 2: Refund
        /// </summary>
        private static string TxnTypeId= "@TxnTypeId";
        /// <summary>
        /// Host reference number
        /// </summary>
        private static string HostRefID = "@HostRefID";
        /// <summary>
        /// Merchant id that the user has selected for the transaction
        /// </summary>
        private static string MerchantID = "@MerchantID";
        /// <summary>
        /// Card holder name
        /// </summary>
        private static string CardHolderName = "@CardHolderName";
        /// <summary>
        /// Card scheme AID
        /// </summary>
        private static string ApplicationID = "@ApplicationID";
        /// <summary>
        /// Scheme name
        /// </summary>
        private static string ApplicationName = "@ApplicationName";
        /// <summary>
        /// Scheme In letters
        /// </summary>
        private static string ApplicationLabel = "@ApplicationLabel";
        /// <summary>
        /// Location for where the transaction was done
        /// </summary>
        private static string Lat = "@Lat";
        /// <summary>
        /// Location for where the transaction was done
        /// </summary>
        private static string Lng = "@Lng";
        /// <summary>
        /// The settlement happened
        /// </summary>
        private static string SettlementID = "@SettlementID";
        /// <summary>
        /// The URN number
        /// </summary>
        private static string URN = "@URN";
        /// <summary>
        /// The unique number for any transaction on all the terminals assigned to a merchant
        /// </summary>
        private static string ExternalReceiptNo = "@ExternalReceiptNo";
        /// <summary>
        /// System trace audit number
        /// </summary>
        private static string STAN = "@STAN";
        /// <summary>
        /// Receipt of the transaction
        /// </summary>
        private static string ReceiptToken = "@ReceiptToken";
        /// <summary>
        /// The flag that the notifications were done to the owner of the transaction
        /// </summary>
        private static string Reported = "@Reported";
        /// <summary>
        /// Install Campaign to be done - 0 : NA, 1: 3000@24, 2: 3000@36, 3: 5000@24, 4 : 5000@36
        /// </summary>
        private static string InstallCampaign = "@InstallCampaign";
        /// <summary>
        /// DCC Transaction Id - ref SOLRANEX_DCCTransaction.ID
        /// </summary>
        private static string DCCTxnId = "@DCCTxnId";
        /// <summary>
        /// Merchant Mono Logo - for show merchant logo with barcode
        /// </summary>
        private static string MonoLogo = "MonoLogo";
        /// <summary>
        /// Transaction refunded or not
        /// </summary>
        private static string IsRefunded = "IsRefunded";
        private static string TerminalName = "TerminalName";
        /// <summary>
        /// Order Id as reference to the order transaction
        /// </summary>
        private static string OrderId = "@OrderId";
        /// <summary>
        /// Invoice number as reference to the order transaction
        /// </summary>
        private static string InvoiceNumber = "@InvoiceNumber";
        /// <summary>
        /// Invoice reference1 as reference to the order transaction
        /// </summary>
        private static string InvoiceReference1 = "@InvoiceReference1";
        /// <summary>
        /// Invoice reference2 as reference to the order transaction
        /// </summary>
        private static string InvoiceReference2 = "@InvoiceReference2";
        /// <summary>
        /// Invoice reference3 as reference to the order transaction
        /// </summary>
        private static string InvoiceReference3 = "@InvoiceReference3";
        /// <summary>
        /// Extra Information about transaction
        /// </summary>
        private static string ExtraInformation = "@ExtraInformation";
        /// <summary>
        /// Select the scheme for the card
        /// </summary>
        private static string TahweelSchemeName = "@TahweelSchemeName";
        /// <summary>
        /// Original transaction Id  - ref SOLRANEX_Transaction.ID
        /// </summary>
        private static string OriginalTxnId = "@OriginalTxnId";
        /// <summary>
        /// Transaction Id  - ref SOLRANEX_Transaction.ID
        /// </summary>
        private static string TransactionId = "@TransactionId";
        /// <summary>
        /// Aggragator Id  - ref SOLRANEX_Aggregators.ID
        /// </summary>
        private static string AggregatorId = "@AggregatorId";
        /// <summary>
        /// Captureed or not
        /// </summary>
        private static string IsCaptured = "@IsCaptured";
        /// <summary>
        /// Merchant Branch ID
        /// </summary>
        private static string MerchantBranchId = "@MerchantBranchId";
        #endregion Using SPs

        #region Transaction Reported
        /// <summary>
        /// Updates the transaction reported state
        /// </summary>
        /// <param name="id"></param>
        /// <param name="reported"></param>
        public static void UpdateTransactionReportedState(long id , int reported)
        {
            // Sends the row id and the new value under the shared @ID and @Reported names, the
            // same names the update path of SaveTransaction uses. Whatever scalar the procedure
            // returns is discarded, so this method cannot tell the caller whether a row with that
            // id existed. For example, id 1024 and reported 1 reach the procedure as @ID=1024 and
            // @Reported=1.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add(ID, id);
            sqlParameters.Add(Reported, reported);
            DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UpdateTransactionReportedState.ToString(), sqlParameters);
        }

        #endregion Transaction Reported

        #region Transaction Receipt
        /// <summary>
        /// Gets transaction receipt entity
        /// </summary>
        /// <returns>Receipt entity</returns>
        /// <param name="id">Identifier.</param>
        public static TransactionMessages.TransactionReceipt GetTransactionReceipt(Int64 id)
        {
            // Both locals stay null because this overload searches by id only. The token and the
            // external receipt number are still sent, as NULL, because all three receipt lookups
            // share one procedure and each of them fills exactly one of its three keys.
            string receiptToken = null;
            string externalReceiptNo = null;
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@TransId", id);
            sqlParameters.Add("@ReceiptToken", receiptToken);
            sqlParameters.Add("@ExternalReceiptNo", externalReceiptNo);
            // For id 42 the procedure receives @TransId=42, @ReceiptToken=NULL and
            // @ExternalReceiptNo=NULL. The row is mapped to TransactionReceipt and returned
            // unchanged, so callers must handle whatever SelectSingleObject yields when nothing
            // matches.
            TransactionMessages.TransactionReceipt transactionReceipt = DataAccessDapper.SelectSingleObject<TransactionMessages.TransactionReceipt>(true, Procedures.solranex_GetTransactionReceipt.ToString(), sqlParameters);
            
            return transactionReceipt;
        }

        /// <summary>
        /// Gets transaction receipt entity
        /// </summary>
        /// <returns>The transaction receipt.</returns>
        /// <param name="receiptToken">Receipt token.</param>
        public static TransactionMessages.TransactionReceipt GetTransactionReceipt(string receiptToken)
        {
            string externalReceiptNo = null;
            DynamicParameters sqlParameters = new DynamicParameters();
            // @TransId is explicitly NULL here so the shared procedure keys only on the token. A
            // null token would leave all three keys NULL, and the result then rests entirely on
            // how the procedure treats that case.
            sqlParameters.Add("@TransId", null);
            sqlParameters.Add("@ReceiptToken", receiptToken);
            sqlParameters.Add("@ExternalReceiptNo", externalReceiptNo);
            TransactionMessages.TransactionReceipt transactionReceipt = DataAccessDapper.SelectSingleObject<TransactionMessages.TransactionReceipt>(true, Procedures.solranex_GetTransactionReceipt.ToString(), sqlParameters);
            return transactionReceipt;
        }

        /// <summary>
        /// Unlike the id and token lookups, this one reads the shared receipt procedure through
        /// SelectList and keeps every row returned for the number. The field comment on the
        /// external receipt number scopes its uniqueness to one merchant's terminals, and this
        /// lookup passes no merchant at all.
        /// </summary>
        public static List<TransactionMessages.TransactionReceipt> GetTransactionReceiptByExternalReceiptNo(string externalReceiptNo)
        {

            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@TransId", null);
            sqlParameters.Add("@ReceiptToken", null);
            sqlParameters.Add("@ExternalReceiptNo", externalReceiptNo);
            List<TransactionMessages.TransactionReceipt> transactionReceipt = DataAccessDapper.SelectList<TransactionMessages.TransactionReceipt>(true, Procedures.solranex_GetTransactionReceipt.ToString(), sqlParameters);
            return transactionReceipt;
        }

        /// <summary>
        /// Converts the MonoLogo field of an IDataRecord to a byte array.
        /// </summary>
        /// <param name="dataRecord">The IDataRecord containing the MonoLogo field.</param>
        /// <returns>Byte array representing the MonoLogo value, or null if DBNull.Value.</returns>
        private static byte[] ConvertMonoLogoToByteArray(IDataRecord dataRecord)
        {
            // Looks the column up by the MonoLogo string as stored, which has no leading '@', so
            // no trimming is needed, unlike ConvertSignatureToByteArray. GetOrdinal throws if the
            // record has no column of that name.
            object monoLogoValue = dataRecord.GetValue(dataRecord.GetOrdinal(MonoLogo));
            // A database NULL arrives as DBNull.Value rather than null, so it is tested first and
            // turned into a null array. Any other value that is not a byte array makes the cast
            // throw InvalidCastException.
            if (!monoLogoValue.Equals(DBNull.Value))
                return (byte[])monoLogoValue;
            return null;
        }
        #endregion Transaction Receipt

        #region Missing transaction at AMS

        /// <summary>
        /// Gets the list of missing transactions from the AMS
        /// </summary>
        /// <returns></returns>
        public static List<TransactionMessages.TransactionAMSMissing> GetTransactionMissingAtAMS(long bankId, DateTime from, DateTime to)
        {
            // Both date bounds are plain DateTime values here, unlike the nullable ranges
            // elsewhere in this class. @DateFrom and @DateTo therefore always carry concrete
            // values, and whether each bound is inclusive is settled by the procedure.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BankId", bankId);
            sqlParameters.Add("@DateFrom", from);
            sqlParameters.Add("@DateTo", to);
            List<TransactionMessages.TransactionAMSMissing> transactionAMSMissings = DataAccessDapper.SelectList<TransactionMessages.TransactionAMSMissing>(true, Procedures.solranex_TransactionMissingAtAMS.ToString(), sqlParameters);
            return transactionAMSMissings;
        }

        #endregion

        #region Transaction data fetching

        /// <summary>
        /// Gets transaction entity using the transaction Id
        /// </summary>
        /// <param name="id">transaction Id</param>
        /// <returns>corresponding transaction</returns>
        public static TransactionData GetTransaction(long id)
        {
            // Keys on the shared @ID name. GetFetchTransaction sends the identical parameter to
            // the identical procedure and differs only in mapping the row to FetchTransaction.
            // GetAllTransactionsData calls the same procedure with @ID as NULL and reads a list,
            // so any change to this procedure's result columns affects all three methods.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add(ID, id);
            TransactionData transaction = DataAccessDapper.SelectSingleObject<TransactionData>(true, Procedures.solranex_TransactionSelect.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Returns a list because several rows may carry the same original transaction id, and all
        /// of them are kept. The parameter name is a literal that happens to equal the
        /// OriginalTxnId field's value, so the two stay in step only by hand.
        /// </summary>
        public static List<TransactionData> GetTransactionByOriginalTxnId(long originalTxnId)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@OriginalTxnId", originalTxnId);
            List<TransactionData> transaction = DataAccessDapper.SelectList<TransactionData>(true, Procedures.solranex_TransactionSelectByOriginalTxnId.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets transaction entity using the transaction Id
        /// </summary>
        /// <param name="id">transaction Id</param>
        /// <returns>corresponding transaction</returns>
        public static FetchTransaction GetFetchTransaction(long id)
        {
            // Same procedure and @ID parameter as GetTransaction; only the target type differs. A
            // column rename in the procedure has to be matched in both TransactionData and
            // FetchTransaction.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add(ID, id);
            FetchTransaction transaction = DataAccessDapper.SelectSingleObject<FetchTransaction>(true, Procedures.solranex_TransactionSelect.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets transaction by RRN entity using the transaction rrn
        /// </summary>
        /// <param name="rrn">transaction rrn</param>
        /// <returns>The transaction by r r n.</returns>
        public static TransactionData GetTransactionByRRN(string rrn, decimal? termId = null, string invoiceNumber = null, int? merchantRefId = null)
        {
            // Only the RRN is required. The terminal id, invoice number and merchant ref id
            // default to null and are then sent as NULL, so GetTransactionByRRN("123456789012")
            // passes one real filter and three NULLs, and the procedure decides how NULLs narrow
            // the match. The RRN is a string here, while GetTransactionForUpdateSignature takes it
            // as a decimal.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@RRN", rrn);
            sqlParameters.Add("@TermID", termId);
            sqlParameters.Add("@InvoiceNumber", invoiceNumber);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            TransactionData transaction = DataAccessDapper.SelectSingleObject<TransactionData>(true, Procedures.solranex_TransactionSelectByRRN.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets transaction entity using the external receipt number and the terminal
        /// </summary>
        /// <param name="externalReceiptNumber">External receipt number.</param>
        /// <param name="termId">Term identifier.</param>
        /// <returns>corresponding transaction</returns>
        public static TransactionData GetTransactionByExternalReceiptNumberAndTerminal(string externalReceiptNumber, decimal? termId)
        {
            // termId is nullable but has no default, so callers must pass it explicitly, even when
            // the value is only null. A null is then sent as NULL beside the receipt number.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@externalReceiptNumber", externalReceiptNumber);
            sqlParameters.Add("@TermID", termId);
            TransactionData transaction = DataAccessDapper.SelectSingleObject<TransactionData>(true, Procedures.solranex_TransactionSelectByExternalReceiptNumberAndTerminal.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets the transaction by external receipt number.
        /// </summary>
        /// <returns>The transaction by external receipt number.</returns>
        /// <param name="externalReceiptNumber">External receipt number.</param>
        /// <param name="stan">Stan.</param>
        /// <param name="termId">Term identifier.</param>
        /// <param name="merchantRefId">Merchant reference identifier.</param>
        public static Transaction GetTransactionByExternalReceiptNumber(string externalReceiptNumber, string stan = null, decimal? termId = null, int? merchantRefId = null)
        {
            // The three optional filters default to null and go to the procedure as NULL.
            // GetTransactionsByExternalReceiptNumber calls this same procedure with @MerchantRefId
            // forced to NULL and keeps every row, whereas this method keeps only the single object
            // that SelectSingleObject yields.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@ExternalReceiptNumber", externalReceiptNumber);
            sqlParameters.Add("@stan", stan);
            sqlParameters.Add("@termId", termId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_TransactionSelectByExternalReceiptNumber.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets the transaction by extra information.
        /// </summary>
        /// <returns>The transaction by extra information.</returns>
        /// <param name="extraInformation">Extra information.</param>
        public static Transaction GetTransactionByExtraInformation(string extraInformation)
        {
            // The extra-information text is the whole key and is sent unchanged. Any trimming or
            // case folding has to happen in the caller or in the procedure.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@ExtraInformation", extraInformation);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_TransactionSelectByExtraInformation.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets the transaction by external receipt number and terminal node.
        /// </summary>
        /// <returns>The transaction by external receipt number and terminal node.</returns>
        /// <param name="externalReceiptNumber">External receipt number.</param>
        /// <param name="terminalNodeId">Terminal node identifier.</param>
        public static Transaction GetTransactionByExternalReceiptNumberAndTerminalNode(string externalReceiptNumber, int terminalNodeId)
        {
            // terminalNodeId is a non-nullable int, so this lookup is always narrowed to one
            // terminal node. The terminal-id lookups above, by contrast, may send their terminal
            // as NULL.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@ExternalReceiptNumber", externalReceiptNumber);
            sqlParameters.Add("@terminalNodeId", terminalNodeId);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_TransactionSelectByExternalReceiptNumberAndTerminalNode.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets the transactions by external receipt number.
        /// </summary>
        /// <returns>The transactions by external receipt number.</returns>
        /// <param name="externalReceiptNumber">External receipt number.</param>
        /// <param name="stan">Stan.</param>
        /// <param name="termId">Term identifier.</param>
        public static List<Transaction> GetTransactionsByExternalReceiptNumber(string externalReceiptNumber, string stan = null, decimal? termId = null)
        {
            // merchantRefId is a null local rather than an argument, so this list variant never
            // filters by merchant. For receipt number R with no stan or terminal, the procedure
            // sees @ExternalReceiptNumber=R, @stan=NULL, @termId=NULL and @MerchantRefId=NULL.
            int? merchantRefId = null;
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@ExternalReceiptNumber", externalReceiptNumber);
            sqlParameters.Add("@stan", stan);
            sqlParameters.Add("@termId", termId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            List<Transaction> transaction = DataAccessDapper.SelectList<Transaction>(true, Procedures.solranex_TransactionSelectByExternalReceiptNumber.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Gets the transaction by batch node merchant.
        /// </summary>
        /// <returns>The transaction by batch node merchant.</returns>
        /// <param name="batchId">Batch identifier.</param>
        /// <param name="nodeId">Node identifier.</param>
        /// <param name="merchantrefId">Merchantref identifier.</param>
        public static Transaction GetTransactionByBatchNodeMerchant(decimal batchId, int nodeId, int merchantrefId)
        {
            // batchId is a decimal here, while GetTransactionByStan and its siblings take the
            // batch as an int. Both reach their procedures under the name @BatchId, so the
            // procedure's parameter type, not this signature, bounds the values that work.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BatchId", batchId);
            sqlParameters.Add("@NodeId", nodeId);
            sqlParameters.Add("@MerchantRefId", merchantrefId);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_TransactionByBatch_MRID_TID.ToString(), sqlParameters);
            return transaction;
        }

        /// <summary>
        /// Takes the same three keys, under the same names, as GetTransactionByBatchNodeMerchant,
        /// but calls a different procedure. Every returned row is kept as a TransactionWithToken,
        /// so a batch yields one element per row the procedure returns.
        /// </summary>
        public static List<TransactionWithToken> GetAllTransactionWithTokenForUploadBatch(decimal batchId, int nodeId, int merchantrefId)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BatchId", batchId);
            sqlParameters.Add("@NodeId", nodeId);
            sqlParameters.Add("@MerchantRefId", merchantrefId);
            List<TransactionWithToken> transactionList = DataAccessDapper.SelectList<TransactionWithToken>(true, Procedures.solranex_AllTransactionWithTokenForUploadBatch.ToString(), sqlParameters);
            return transactionList;
        }

        /// <summary>
        /// Converts the Signature field of an IDataRecord to a byte array.
        /// </summary>
        /// <param name="dataRecord">The IDataRecord containing the Signature field.</param>
        /// <returns>Byte array representing the Signature value, or null if DBNull.Value.</returns>
        private static byte[] ConvertSignatureToByteArray(IDataRecord dataRecord)
        {
            // signature holds "@signature", and Remove(0, 1) drops the first character to give the
            // column name "signature". The parameter name and the column name are therefore tied
            // to one field, and changing that field's value changes both. GetOrdinal throws if the
            // record has no such column.
            object val = dataRecord.GetValue(dataRecord.GetOrdinal(signature.Remove(0, 1)));
            // A database NULL comes back as DBNull.Value rather than null, so it is tested before
            // the cast. Any other value that is not a byte array makes the cast throw
            // InvalidCastException.
            if (!val.Equals(DBNull.Value))
                return (byte[])val;
            return null;
        }

        /// <summary>
        /// return the last transaction using teh merchnt id .
        /// </summary>
        /// <returns>The last transaction by merch identifier.</returns>
        /// <param name="merchId">Merch identifier.</param>
        /// <param name="terminalId">Terminal identifier.</param>
        public static TransactionData GetLastTransactionByMerchId(decimal merchId, decimal? terminalId)
        {
            // terminalId has no default, so callers must pass it, though null is allowed and is
            // then sent as NULL. The merchant key is a decimal here, while
            // GetLastTransactionIncludeQR keys on int ids.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@MerchantId", merchId);
            sqlParameters.Add("@TerminalId", terminalId);
            TransactionData transaction = DataAccessDapper.SelectSingleObject<TransactionData>(true, Procedures.solranex_LastTransactionByMerchantRefId, sqlParameters);
            return transaction;
        }

        public static TransactionData GetLastTransactionIncludeQR(int merchantRefId, int terminalNodeId)
        {
            // Both keys are non-nullable ints, so unlike GetLastTransactionByMerchId this lookup
            // is always scoped to a single merchant ref id and terminal node.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@merchantRefId", merchantRefId);
            sqlParameters.Add("@terminalNodeId", terminalNodeId);
            TransactionData transaction = DataAccessDapper.SelectSingleObject<TransactionData>(true, Procedures.solranex_LastTransactionIncludeQR, sqlParameters);
            return transaction;
        }

        public static List<Transaction> GetTransactionByBankId(long bankId, DateTime? fromDate = null, DateTime? toDate = null, bool? isActiveTerminals = null)
        {
            // GetTransactionDataByBankId sends the same four parameter names to the same procedure
            // and maps the rows to TransactionData instead of Transaction. With every optional
            // argument omitted, only @bankId carries a value and the other three go as NULL.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@bankId", bankId);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@isDeletedTerminals", isActiveTerminals);
            List<Transaction> transactions = DataAccessDapper.SelectList<Transaction>(true, Procedures.solranex_TransactionSelectByBank, sqlParameters);
            return transactions;
        }

        public static List<FetchDashboardActiveTerm> DashboardFetchActiveTerm(long bankId, DateTime fromDate, DateTime toDate)
        {
            // The date range is required here, unlike the nullable ranges of the bank lookups, so
            // @StartDate and @EndDate can never be NULL. Only the bank id narrows the result
            // further.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@StartDate", fromDate);
            sqlParameters.Add("@EndDate", toDate);
            sqlParameters.Add("@BankId", bankId);
            List<FetchDashboardActiveTerm> transactions = DataAccessDapper.SelectList<FetchDashboardActiveTerm>(true, Procedures.solranex_DashboardFetchActiveTerm, sqlParameters);
            return transactions;
        }

        public static List<TransactionData> GetTransactionDataByBankId(long bankId, DateTime? fromDate = null, DateTime? toDate = null, bool? isDeletedTerminals = null)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@bankId", bankId);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@isDeletedTerminals", isDeletedTerminals);
            List<TransactionData> transactions = DataAccessDapper.SelectList<TransactionData>(true, Procedures.solranex_TransactionSelectByBank, sqlParameters);
            return transactions;
        }
        /// <summary>
        /// Same four inputs and names as GetTransactionDataByBankId, but sent to a separate
        /// procedure whose rows map to TransactionsDataGrouped. A caller can switch between the two
        /// without changing any arguments.
        /// </summary>
        public static List<TransactionsDataGrouped> GetTransactionDataByBankIdNew(long bankId, DateTime? fromDate = null, DateTime? toDate = null, bool? isDeletedTerminals = null)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@bankId", bankId);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@isDeletedTerminals", isDeletedTerminals);
            List<TransactionsDataGrouped> transactions = DataAccessDapper.SelectList<TransactionsDataGrouped>(true, Procedures.solranex_TransactionSelectByBank_New, sqlParameters);
            return transactions;
        }

        public static List<MerchantSettlementTransaction> GetMerchantSettlementTransactions(long bankId, long? merchantRefId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Both locals are always null, so @isSVAAccount and @byDate always reach the procedure
            // as NULL. This method never filters on the account flag or on a single day. The
            // per-day query is GetMerchantSettlementTransactionsSVA, which fills @byDate from its
            // argument.
            bool? isSVAAccount = null;
            DateTime? byDate = null;

            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BankId", bankId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@isSVAAccount", isSVAAccount);
            sqlParameters.Add("@byDate", byDate);
            List<MerchantSettlementTransaction> merchantSettlementTransactions = DataAccessDapper.SelectList<MerchantSettlementTransaction>(true, Procedures.solranex_MerchantSettlementTransactions.ToString(), sqlParameters);
            return merchantSettlementTransactions;
        }
        public static List<MerchantSettlementTransactionSVA> GetMerchantSettlementTransactionsSVA(long bankId, DateTime? byDate = null)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BankId", bankId);
            sqlParameters.Add("@byDate", byDate);
            List<MerchantSettlementTransactionSVA> merchantSettlementTransactions = DataAccessDapper.SelectList<MerchantSettlementTransactionSVA>(true, Procedures.solranex_MerchantSettlementTransactionsSVA.ToString(), sqlParameters);
            return merchantSettlementTransactions;
        }
        public static List<NPSMerchantSettlementTransaction> GetNPSMerchantSettlementTransactions(long bankId, long? merchantRefId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Takes the same bank, merchant and date filters as GetMerchantSettlementTransactions.
            // It does not send @isSVAAccount or @byDate at all, rather than sending them as NULL.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BankId", bankId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            List<NPSMerchantSettlementTransaction> merchantSettlementTransactions = DataAccessDapper.SelectList<NPSMerchantSettlementTransaction>(true, Procedures.solranex_NPSMerchantSettlementTransactions.ToString(), sqlParameters);
            return merchantSettlementTransactions;
        }

        public static List<TransactionSelectByMerchantRef> GetTransactionByMerchantRefIdAndNodeId_NEW(DataTable IDs, bool allTypes, int merchantRefId, decimal? terminalID
            , DateTime? fromDate = null 
            , DateTime? toDate = null
            , string tahweelTransactionId = null
            , string consumerMobile = ""
            , string externalReceiptNumber = null)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            // IDs goes as a table-valued parameter of the database type dbo.MerchantIDList. The
            // DataTable's columns have to line up with that table type's columns.
            sqlParameters.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            sqlParameters.Add("@AllTypes", allTypes);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@TerminalID", terminalID);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@tahweelTransactionId", tahweelTransactionId);
            // consumerMobile defaults to an empty string, not null, so leaving it out sends an
            // empty string rather than NULL. The other optional filters of this method default to
            // null and are sent as NULL.
            sqlParameters.Add("@ConsumerMobile", consumerMobile);


            sqlParameters.Add("@ExternalReceiptNumber", externalReceiptNumber);
            List<TransactionSelectByMerchantRef> transactions = DataAccessDapper.SelectList<TransactionSelectByMerchantRef>(true, Procedures.solranex_TransactionSelectByMerchantRefIdAndTerminalId_NEW.ToString(), sqlParameters);
            return transactions;
        }


        public static List<TransactionChartByDurationType> GetTransactionChartByDurationType( int merchantRefId, int DurationType , decimal? terminalID
            , DateTime? fromDate = null
            , DateTime? toDate = null)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            // DurationType is forwarded as a plain int, and its values are read by the procedure,
            // not here. A null terminalID is sent as NULL, and the date bounds do the same when
            // omitted.
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@TerminalID", terminalID);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@DurationType", DurationType);

            List<TransactionChartByDurationType> transactions = DataAccessDapper.SelectList<TransactionChartByDurationType>(true, Procedures.solranex_TransactionSelectByMerchantRefIdAndTerminalId_GroupByDurationType.ToString(), sqlParameters);
            return transactions;
        }


        public static List<TransactionSelectByMerchantRefDate> GetTransactionSelectByMerchantRefIdAndTerminalId_NEWDate(DataTable IDs, bool allTypes, int merchantRefId, decimal? terminalID
            , DateTime? fromDate = null
            , DateTime? toDate = null
            , string tahweelTransactionId = null
            , string consumerMobile = "")
        {
            // Sends the same IDs table, type flag, merchant, terminal, date, tahweelTransactionId
            // and mobile values as GetTransactionByMerchantRefIdAndNodeId_NEW, without the
            // external receipt number. The procedure is a separate one whose rows map to
            // TransactionSelectByMerchantRefDate, and consumerMobile again defaults to an empty
            // string.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            sqlParameters.Add("@AllTypes", allTypes);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@TerminalID", terminalID);
            sqlParameters.Add("@fromDate", fromDate);
            sqlParameters.Add("@toDate", toDate);
            sqlParameters.Add("@tahweelTransactionId", tahweelTransactionId);
            sqlParameters.Add("@ConsumerMobile", consumerMobile);
            List<TransactionSelectByMerchantRefDate> transactions = DataAccessDapper.SelectList<TransactionSelectByMerchantRefDate>(true, Procedures.solranex_TransactionSelectByMerchantRefIdAndTerminalId_NEWDate.ToString(), sqlParameters);
            return transactions;
        }
        public static Transaction GetTransactionByStan(int batchId, int nodeId, int merchantRefId, string stan)
        {
            // The STAN is narrowed by batch, node and merchant ref id. GetVoidTransactionByStan
            // and GetTransactionByVoidStan send these same four names and values to their own
            // procedures, so which row comes back depends only on which procedure is named.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BatchId", batchId);
            sqlParameters.Add("@NodeId", nodeId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@Stan", stan);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_GetTransactionByStan.ToString(), sqlParameters);
            return transaction;
        }

        public static Transaction GetTransactionmVisaByStan(int merchantRefId, string stan)
        {
            // Calls the same procedure as GetTransactionByStan but adds only @MerchantRefId and
            // @Stan. @BatchId and @NodeId are not sent at all.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@Stan", stan);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_GetTransactionByStan.ToString(), sqlParameters);
            return transaction;
        }

        public static Transaction GetVoidTransactionByStan(int batchId, int nodeId, int merchantRefId, string stan)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BatchId", batchId);
            sqlParameters.Add("@NodeId", nodeId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@Stan", stan);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_GetVoidTransactionByStan.ToString(), sqlParameters);
            return transaction;
        }

        public static Transaction GetTransactionByVoidStan(int batchId, int nodeId, int merchantRefId, string stan)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@BatchId", batchId);
            sqlParameters.Add("@NodeId", nodeId);
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@Stan", stan);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_GetTransactionByVoidStan.ToString(), sqlParameters);
            return transaction;
        }

        public static List<TransactionData> GeoSearchTransaction(TransactionMessages.GeoSearchTransactionReq request)
        {
            // Reads the bank, terminal, merchant and transaction ids plus the date range straight
            // off the request; startDate and endDate become @DateFrom and @DateTo. The request
            // itself must not be null, because each property read would throw
            // NullReferenceException.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@bankId", request.BankId);
            sqlParameters.Add("@TerminalId", request.TerminalId);
            sqlParameters.Add("@MerchantId", request.MerchantId);
            sqlParameters.Add("@transactionId", request.TransactionId);
            sqlParameters.Add("@DateFrom", request.startDate);
            sqlParameters.Add("@DateTo", request.endDate);
            List<TransactionData> transactions = DataAccessDapper.SelectList<TransactionData>(true, Procedures.solranex_TransactionGeoSearch.ToString(), sqlParameters);
            return transactions;
        }

        public static List<SearchTransaction> SearchTransactions(TransactionMessages.SearchTransactionReq request)
        {
            // Every value is copied from the request without checks, so paging through
            // DisplayStart and DisplayLength, sorting and all filters are left to the procedure.
            // Several request properties feed differently named parameters: SettlmentID feeds
            // @SettlementID, TransId feeds @TranID, and BinOnus and BinOffus feed @isOnUs and
            // @isOffUs. When tracing a filter, search by parameter name as well as property name.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@DisplayLength", request.DisplayLength);
            sqlParameters.Add("@DisplayStart", request.DisplayStart);
            sqlParameters.Add("@SortCol", request.SortCol);
            sqlParameters.Add("@SortDir", request.SortDir);
            sqlParameters.Add("@bankId", request.BankId);
            sqlParameters.Add("@HostRefId", request.HostRefID);
            sqlParameters.Add("@SettlementID", request.SettlmentID);
            sqlParameters.Add("@MerchantRefID", request.MerchantRefID);
            sqlParameters.Add("@BatchNumber", request.BatchNumber);
            sqlParameters.Add("@ResponseCode", request.ResponseCode);
            sqlParameters.Add("@TerminalID", request.TerminalID);
            sqlParameters.Add("@minAmount", request.minAmount);
            sqlParameters.Add("@MaxAmount", request.maxAmount);
            sqlParameters.Add("@startDate", request.startDate);
            sqlParameters.Add("@endDate", request.endDate);
            sqlParameters.Add("@CardNumber", request.CardNumber);
            sqlParameters.Add("@MerchantName", request.MerchantName);
            sqlParameters.Add("@STAN", request.STAN);
            sqlParameters.Add("@URN", request.URN);
            sqlParameters.Add("@TransactionTypeId", request.TransactionTypeId);
            sqlParameters.Add("@TranID", request.TransId);
            sqlParameters.Add("@MerchantBranchId", request.MerchantBranchId);
            sqlParameters.Add("@TipfeesAdded", request.TipfeesAdded);
            sqlParameters.Add("@OrderId", request.OrderId);
            sqlParameters.Add("@InvoiceNumber", request.InvoiceNumber);
            sqlParameters.Add("@InvoiceReference", request.InvoiceReference);
            sqlParameters.Add("@isOnUs", request.BinOnus);
            sqlParameters.Add("@isOffUs",request.BinOffus);
            sqlParameters.Add("@NetworkReferenceNumber", request.NetworkReferenceNumber);
            sqlParameters.Add("@UserIdCanReund", request.UserIdCanReund);
            sqlParameters.Add("@TerminalTypeID", request.TerminalTypeID);
            sqlParameters.Add("@AggregatorId", request.AggregatorId);
            sqlParameters.Add("@Mobile", request.Mobile);
            sqlParameters.Add("@HideCapturedAuthorize", request.HideCapturedAuthorize);
            sqlParameters.Add("@BillNumber", request.BillNumber);
            sqlParameters.Add("@TotalCountParam", request.TotalCountParam);
            sqlParameters.Add("@ParentId", request.ParentId);
            sqlParameters.Add("@SelectedMerchantRefId", request.SelectedMerchantRefId);
            sqlParameters.Add("@MerchantAcquirerId", request.MerchantAcquirerId);



            // SearchTransactionsGrid builds this same list plus @BulkBatchID and calls its own
            // procedure from the same SearchTransactionReq. A filter added to one list is not
            // picked up by the other.
            List<SearchTransaction> transactions = DataAccessDapper.SelectList<SearchTransaction>(true, Procedures.solranex_TransactionsSearch_Indexed, sqlParameters);
            return transactions;
        }

        public static List<SearchTransactionGrid> SearchTransactionsGrid(TransactionMessages.SearchTransactionReq request)
        {
            // Matches the SearchTransactions list entry for entry, except for @BulkBatchID, which
            // is sent from request.BulkBatchID between @BillNumber and @TotalCountParam. The rows
            // map to SearchTransactionGrid.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@DisplayLength", request.DisplayLength);
            sqlParameters.Add("@DisplayStart", request.DisplayStart);
            sqlParameters.Add("@SortCol", request.SortCol);
            sqlParameters.Add("@SortDir", request.SortDir);
            sqlParameters.Add("@bankId", request.BankId);
            sqlParameters.Add("@HostRefId", request.HostRefID);
            sqlParameters.Add("@SettlementID", request.SettlmentID);
            sqlParameters.Add("@MerchantRefID", request.MerchantRefID);
            sqlParameters.Add("@BatchNumber", request.BatchNumber);
            sqlParameters.Add("@ResponseCode", request.ResponseCode);
            sqlParameters.Add("@TerminalID", request.TerminalID);
            sqlParameters.Add("@minAmount", request.minAmount);
            sqlParameters.Add("@MaxAmount", request.maxAmount);
            sqlParameters.Add("@startDate", request.startDate);
            sqlParameters.Add("@endDate", request.endDate);
            sqlParameters.Add("@CardNumber", request.CardNumber);
            sqlParameters.Add("@MerchantName", request.MerchantName);
            sqlParameters.Add("@STAN", request.STAN);
            sqlParameters.Add("@URN", request.URN);
            sqlParameters.Add("@TransactionTypeId", request.TransactionTypeId);
            sqlParameters.Add("@TranID", request.TransId);
            sqlParameters.Add("@MerchantBranchId", request.MerchantBranchId);
            sqlParameters.Add("@TipfeesAdded", request.TipfeesAdded);
            sqlParameters.Add("@OrderId", request.OrderId);
            sqlParameters.Add("@InvoiceNumber", request.InvoiceNumber);
            sqlParameters.Add("@InvoiceReference", request.InvoiceReference);
            sqlParameters.Add("@isOnUs", request.BinOnus);
            sqlParameters.Add("@isOffUs", request.BinOffus);
            sqlParameters.Add("@NetworkReferenceNumber", request.NetworkReferenceNumber);
            sqlParameters.Add("@UserIdCanReund", request.UserIdCanReund);
            sqlParameters.Add("@TerminalTypeID", request.TerminalTypeID);
            sqlParameters.Add("@AggregatorId", request.AggregatorId);
            sqlParameters.Add("@Mobile", request.Mobile);
            sqlParameters.Add("@HideCapturedAuthorize", request.HideCapturedAuthorize);
            sqlParameters.Add("@BillNumber", request.BillNumber);
            sqlParameters.Add("@BulkBatchID", request.BulkBatchID);
            sqlParameters.Add("@TotalCountParam", request.TotalCountParam);
            sqlParameters.Add("@ParentId", request.ParentId);
            sqlParameters.Add("@SelectedMerchantRefId", request.SelectedMerchantRefId);
            sqlParameters.Add("@MerchantAcquirerId", request.MerchantAcquirerId);



            List<SearchTransactionGrid> transactions = DataAccessDapper.SelectList<SearchTransactionGrid>(true, Procedures.solranex_TransactionsSearch_IndexedGrid, sqlParameters);
            return transactions;
        }

        public static List<SearchTransactionForDashBoard> SearchTransactionsForDashBoard(TransactionMessages.SearchTransactionForDashBoardReq request)
        {
            // Sends only paging, sorting, bank, merchant ref id, response code, date range and
            // branch. It uses its own request type rather than SearchTransactionReq, so a filter
            // added to the full search does not reach this one.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@DisplayLength", request.DisplayLength);
            sqlParameters.Add("@DisplayStart", request.DisplayStart);
            sqlParameters.Add("@SortCol", request.SortCol);
            sqlParameters.Add("@SortDir", request.SortDir);
            sqlParameters.Add("@bankId", request.BankId);
            sqlParameters.Add("@MerchantRefID", request.MerchantRefID);
            sqlParameters.Add("@ResponseCode", request.ResponseCode);
            sqlParameters.Add("@startDate", request.startDate);
            sqlParameters.Add("@endDate", request.endDate);
            sqlParameters.Add("@MerchantBranchId", request.MerchantBranchId);



            List<SearchTransactionForDashBoard> transactions = DataAccessDapper.SelectList<SearchTransactionForDashBoard>(true, Procedures.solranex_TransactionsSearchForDashBoard_Indexed, sqlParameters);
            return transactions;
        }

        public static List<TerminalsLastTransaction> SearchTerminalsLastTransactionsByMerchantRefId(TransactionMessages.SearchTerminalsLastTransactionReq request)
        {
            // Paging and sorting plus one key. The branch variant below sends the same four paging
            // and sort values with @MerchantBranchId instead of @MerchantRefId, and both read a
            // SearchTerminalsLastTransactionReq.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@DisplayLength", request.DisplayLength);
            sqlParameters.Add("@DisplayStart", request.DisplayStart);
            sqlParameters.Add("@SortCol", request.SortCol);
            sqlParameters.Add("@SortDir", request.SortDir);
            sqlParameters.Add("@MerchantRefId", request.MerchantRefId);

            List<TerminalsLastTransaction> transactions = DataAccessDapper.SelectList<TerminalsLastTransaction>(true, Procedures.solranex_TerminalsLastTransactionsByMerchantRefId.ToString(), sqlParameters);
            return transactions;
        }
        public static List<TerminalsLastTransaction> SearchTerminalsLastTransactionsByMerchantBranchId(TransactionMessages.SearchTerminalsLastTransactionReq request)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@DisplayLength", request.DisplayLength);
            sqlParameters.Add("@DisplayStart", request.DisplayStart);
            sqlParameters.Add("@SortCol", request.SortCol);
            sqlParameters.Add("@SortDir", request.SortDir);
            sqlParameters.Add("@MerchantBranchId", request.MerchantBranchId);
            List<TerminalsLastTransaction> transactions = DataAccessDapper.SelectList<TerminalsLastTransaction>(true, Procedures.solranex_TerminalsLastTransactionsByMerchantBranchId.ToString(), sqlParameters);
            return transactions;
        }

        public static List<SearchTransactionByDate> SearchTransactionsByDate(TransactionMessages.SearchTransactionByDateReq request)
        {
            // Combines search-style filters with an id table: request.dtTypesIDs goes as a
            // dbo.MerchantIDList table-valued parameter beside @AllTypes, the same pairing the
            // merchant-ref lookups use. Among the request-based searches, only this one sends
            // @ExternalReceiptNumber and @IsOffline.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@DisplayLength", request.DisplayLength);
            sqlParameters.Add("@DisplayStart", request.DisplayStart);
            sqlParameters.Add("@SortCol", request.SortCol);
            sqlParameters.Add("@SortDir", request.SortDir);
            sqlParameters.Add("@bankId", request.BankId);
            sqlParameters.Add("@HostRefId", request.HostRefID);
            sqlParameters.Add("@SettlementID", request.SettlmentID);
            sqlParameters.Add("@MerchantRefID", request.MerchantRefID);
            sqlParameters.Add("@BatchNumber", request.BatchNumber);
            sqlParameters.Add("@ResponseCode", request.ResponseCode);
            sqlParameters.Add("@TerminalID", request.TerminalID);
            sqlParameters.Add("@minAmount", request.minAmount);
            sqlParameters.Add("@MaxAmount", request.maxAmount);
            sqlParameters.Add("@startDate", request.startDate);
            sqlParameters.Add("@endDate", request.endDate);
            sqlParameters.Add("@CardNumber", request.CardNumber);
            sqlParameters.Add("@MerchantName", request.MerchantName);
            sqlParameters.Add("@STAN", request.STAN);
            sqlParameters.Add("@URN", request.URN);
            sqlParameters.Add("@TransactionTypeId", request.TransactionTypeId);
            sqlParameters.Add("@TranID", request.TransId);
            sqlParameters.Add("@MerchantBranchId", request.MerchantBranchId);
            sqlParameters.Add("@ExternalReceiptNumber", request.ExternalReceiptNumber);
            sqlParameters.Add("@IsOffline", request.IsOffline);
            sqlParameters.Add("@Mobile", request.Mobile);
            sqlParameters.Add("@AllTypes", request.AllTypes);
            sqlParameters.Add("@IDs", request.dtTypesIDs.AsTableValuedParameter("dbo.MerchantIDList"));

            List<SearchTransactionByDate> transactions = DataAccessDapper.SelectList<SearchTransactionByDate>(true, Procedures.solranex_TransactionsFetchByDate.ToString(), sqlParameters);

            return transactions;
        }

        public static Transaction GetTransactionForUpdateSignature(string STAN, decimal MerchantID, decimal TerminalID, int BatchNo, string AuthCode, decimal RRN)
        {
            // STAN, MerchantID, TerminalID, BatchNo, AuthCode and RRN here are the method's
            // arguments, and they hide the static parameter-name fields of the same names. The
            // parameter names therefore have to be written as literals: writing Add(STAN, STAN)
            // would pass the argument value as the parameter name.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@STAN", STAN);
            sqlParameters.Add("@MerchantID", MerchantID);
            sqlParameters.Add("@TerminalID", TerminalID);
            sqlParameters.Add("@BatchNo", BatchNo);
            sqlParameters.Add("@AuthCode", AuthCode);
            sqlParameters.Add("@RRN", RRN);
            Transaction transaction = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_TransactionForUpdateSignature.ToString(), sqlParameters);
            return transaction;
        }

        public static long UpdateTransactionType(long transactionId, TransactionTypeLookup transactionType, decimal transactionAction)
        {
            // The enum is cast to int for @TxnTypeID, and transactionAction goes as @CRDRType.
            // Convert.ToInt64 turns a null scalar into 0 and throws InvalidCastException on
            // DBNull.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@TransactionId", transactionId);
            sqlParameters.Add("@TxnTypeID", (int)transactionType);
            sqlParameters.Add("@CRDRType", transactionAction);
            var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_Transaction_UpdateTransactionType.ToString(), sqlParameters);
            return Convert.ToInt64(result);
        }

        #endregion

        #region Reports
        public static List<TransactionData> GetAllTransactionsData()
        {
            // id is a typed null, so @ID is sent as NULL to the same procedure GetTransaction
            // uses, and the result is read as a list. How the procedure treats a NULL id decides
            // which rows come back.
            long? id = null;
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add(ID, id);
            List<TransactionData> transactions = DataAccessDapper.SelectList<TransactionData>(true, Procedures.solranex_TransactionSelect.ToString(), sqlParameters);
            return transactions;
        }

        /// <summary>
        /// Gets the settlement totals.
        /// </summary>
        /// <returns>The settlement totals.</returns>
        /// <param name="TerminalNodeId">Terminal node identifier.</param>
        /// <param name="MerchantRefID">Merchant reference identifier.</param>
        /// <param name="BatchId">Batch identifier.</param>
        /// <param name="HostID">Host identifier.</param>
        public static SettlementTotals GetSettlementTotals(int TerminalNodeId, int MerchantRefID, int BatchId, int HostID)
        {
            // The arguments TerminalNodeId and MerchantRefID hide the static name fields, so the
            // parameter names are literals here. All four keys are non-nullable ints, so a totals
            // query is always scoped to one node, merchant ref id, batch and host.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@TerminalNodeId", TerminalNodeId);
            sqlParameters.Add("@MerchantRefID", MerchantRefID);
            sqlParameters.Add("@BatchId", BatchId);
            sqlParameters.Add("@HostID", HostID);
            SettlementTotals settlementTotals = DataAccessDapper.SelectSingleObject<SettlementTotals>(true, Procedures.solranex_GetSettlementTotals.ToString(), sqlParameters);
            return settlementTotals;
        }
        #endregion Reports

        #region Save
        public static long SaveTransaction(Transaction entity)
        {
            // -1 is kept only when entity is null, and nothing is sent to the database in that
            // case. Otherwise the return value is the scalar of the insert or update procedure as
            // converted by Convert.ToInt64, which maps a null scalar to 0.
            long insertedId = -1;
            if (entity != null)
            {
                // A positive ID is treated as an existing row: ID 57 goes through
                // WrapeObjectUpdate and the update procedure, while ID 0 or any negative value
                // goes through WrapeObjectInsert, which sends no @ID.
                if (entity.ID > 0)
                {
                    var sqlParameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TransactionUpdate.ToString(), sqlParameters);
                    insertedId = Convert.ToInt64(result);
                }
                else
                {
                    var sqlParameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TransactionInsert.ToString(), sqlParameters);
                    // The insert procedure's scalar becomes the return value, but entity.ID is not
                    // set from it here. A caller that keeps the same object has to copy the id
                    // back itself, or a second save with ID still 0 takes the insert path again.
                    insertedId = Convert.ToInt64(result);
                }
            }

            return insertedId;
        }

        /// <summary>
        /// Gets the total amount refund for transaction.
        /// </summary>
        /// <returns>The total amount refund for transaction.</returns>
        /// <param name="id">Identifier.</param>
        public static decimal GetTotalAmountRefundForTransaction(long id)
        {
            // Convert.ToDecimal turns a null scalar into 0, so a total that comes back null reads
            // as 0. A DBNull result would throw InvalidCastException instead.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@id", id);
            var result = Convert.ToDecimal(DataAccessDapper.ExecuteScalar(true, Procedures.solranex_TotalAmountRefundForTransaction.ToString(), sqlParameters));
            return result;
        }

        /// <summary>
        /// Gets the count captured of transaction.
        /// </summary>
        /// <returns>The count captured of transaction.</returns>
        /// <param name="id">Identifier.</param>
        public static decimal GetCountCapturedOfTransaction(long id)
        {
            // The count comes back as a decimal through Convert.ToDecimal, with a null scalar
            // reading as 0. The id is sent under @TrxnId, not the @ID or @id names the other id
            // lookups use.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@TrxnId", id);
            var result = Convert.ToDecimal(DataAccessDapper.ExecuteScalar(true, Procedures.solranex_GetCountCapturedOfTransaction.ToString(), sqlParameters));
            return result;
        }

        /// <summary>
        /// Gets the last stan for transaction.
        /// </summary>
        /// <returns>The last stan for transaction.</returns>
        /// <param name="merchantRefId">Merchant reference identifier.</param>
        /// <param name="nodeId">Node identifier.</param>
        /// <param name="batchId">Batch identifier.</param>
        /// <param name="stan">Stan.</param>
        public static string GetLastStanForTransaction(int merchantRefId, int nodeId, int batchId, string stan = null)
        {
            // stan is optional and is sent as NULL when omitted. Convert.ToString returns an empty
            // string for both null and DBNull, so when the procedure yields no value callers get
            // an empty string, never null.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@MerchantRefId", merchantRefId);
            sqlParameters.Add("@NodeId", nodeId);
            sqlParameters.Add("@BatchId", batchId);
            sqlParameters.Add("@stan", stan);
            var result = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_LastStanForTransaction.ToString(), sqlParameters);
            return Convert.ToString(result);
        }

        /// <summary>
        /// Gets the transaction MDR information.
        /// </summary>
        /// <returns>The transaction MDR information.</returns>
        /// <param name="transactionId">Transaction identifier.</param>
        /// <param name="AggregatorId">Aggregator identifier.</param>
        public static TransactionMDRInformation GetTransactionMDRInformation(long transactionId, int? AggregatorId = null)
        {
            // The AggregatorId argument hides the static field of that name, so the literal
            // "@AggregatorId" is used. Leaving the argument out sends NULL.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@TransactionId", transactionId);
            sqlParameters.Add("@AggregatorId", AggregatorId);
            TransactionMDRInformation result = DataAccessDapper.SelectSingleObject<TransactionMDRInformation>(true, Procedures.solranex_GetTransactionMDRInformation.ToString(), sqlParameters);
            return result;
        }


        public static Transaction GetApprovalCardTransactionSelectByURN(string urn, int merchantRefId, int terminalNodeId)
        {
            DynamicParameters sqlParameters = new DynamicParameters();

            // Finds a transaction by URN within one merchant ref id and terminal node.
            // GetApprovalCardTransactionSelectByTxnId takes the same scope but keys on the
            // transaction id, and each uses its own procedure.
            sqlParameters.Add("@URN", urn);
            sqlParameters.Add("@merchantRefId", merchantRefId);
            sqlParameters.Add("@terminalNodeId", terminalNodeId);

            var result = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_ApprovalCardTransactionSelectByURN.ToString(), sqlParameters);

            return result;
        }

        public static Transaction GetApprovalCardTransactionSelectByTxnId(long id, int merchantRefId, int terminalNodeId)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@Id", id);
            sqlParameters.Add("@merchantRefId", merchantRefId);
            sqlParameters.Add("@terminalNodeId", terminalNodeId);

            var result = DataAccessDapper.SelectSingleObject<Transaction>(true, Procedures.solranex_ApprovalCardTransactionSelectByTxnId.ToString(), sqlParameters);

            return result;
        }


        #endregion Save

        #region Private helper function to get DynamicParameter for stored procedures

        /// <summary>
        /// Wrapes the transaction object into dynamic parameeter that can be passed to stored procedure. For update operation
        /// </summary>
        /// <returns>The dynamic parameters for the update procedure.</returns>
        /// <param name="objectModel">The transaction to wrap.</param>
        private static DynamicParameters WrapeObjectUpdate(Transaction objectModel)
        {
            // Builds the full parameter set for an update. It matches WrapeObjectInsert entry for
            // entry and in the same order, except that it also sends @ID first and IsCaptured near
            // the end, so the capture flag is written only on the update path. A new Transaction
            // column needs a name field and an entry in each wrapper that should send it;
            // otherwise that save path leaves the value out.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add(ID, objectModel.ID);
            sqlParameters.Add(EncryptedTrach2, objectModel.EncryptedTrach2);
            sqlParameters.Add(Date, objectModel.Date);
            sqlParameters.Add(Amount, objectModel.Amount);
            sqlParameters.Add(CVV2, objectModel.CVV2);
            sqlParameters.Add(AcquirerID, objectModel.AcquirerId);
            sqlParameters.Add(MerchantName, objectModel.MerchantName);
            sqlParameters.Add(Mobile, objectModel.Mobile);
            sqlParameters.Add(CardNo, objectModel.CardNo);
            sqlParameters.Add(email, objectModel.Email);
            // The signature is typed as DbType.Binary with size -1, which ADO.NET SQL Server
            // providers treat as maximum length, so long images are not cut short. A null
            // signature still goes as a binary-typed NULL.
            sqlParameters.Add(signature, objectModel.Signature, System.Data.DbType.Binary, System.Data.ParameterDirection.Input, -1);
            sqlParameters.Add(POSConditionCode, objectModel.PosConditionCode);
            sqlParameters.Add(BatchNo, objectModel.BatchNo);
            sqlParameters.Add(isOfflinePinValid, objectModel.IsOfflinePinValid);
            sqlParameters.Add(isOnlinePinValid, objectModel.IsOnlinePinValid);
            sqlParameters.Add(ISO, objectModel.Iso);
            sqlParameters.Add(MerchantRefID, objectModel.MerchantRefId);
            sqlParameters.Add(ResponseCode, objectModel.ResponseCode);
            sqlParameters.Add(AuthCode, objectModel.AuthCode);
            sqlParameters.Add(RRN, objectModel.RRN);
            sqlParameters.Add(HostDate, objectModel.HostDate);
            sqlParameters.Add(TerminalID, objectModel.TerminalId);
            sqlParameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            sqlParameters.Add(CurrencyID, objectModel.CurrencyId);
            sqlParameters.Add(TransactionMethodID, objectModel.TransactionMethodId);
            sqlParameters.Add(TxnTypeId, objectModel.TxnTypeId);
            sqlParameters.Add(HostRefID, objectModel.HostRefId);
            sqlParameters.Add(MerchantID, objectModel.MerchantId);
            sqlParameters.Add(CardHolderName, objectModel.CardHolderName);
            sqlParameters.Add(ApplicationID, objectModel.ApplicationId);
            sqlParameters.Add(ApplicationName, objectModel.ApplicationName);
            sqlParameters.Add(ApplicationLabel, objectModel.ApplicationLabel);
            sqlParameters.Add(Lat, objectModel.Lat);
            sqlParameters.Add(Lng, objectModel.Lng);
            sqlParameters.Add(SettlementID, objectModel.SettlementId);
            sqlParameters.Add(URN, objectModel.URN);
            sqlParameters.Add(ExternalReceiptNo, objectModel.ExternalReceiptNo);
            sqlParameters.Add(STAN, objectModel.STAN);
            sqlParameters.Add(ReceiptToken, objectModel.ReceiptToken);
            sqlParameters.Add(Reported, objectModel.Reported);
            sqlParameters.Add(InstallCampaign, objectModel.InstallCampaign);
            sqlParameters.Add(DCCTxnId, objectModel.DCCTxnId);
            sqlParameters.Add(IsRefunded, objectModel.IsRefunded);
            sqlParameters.Add(OrderId, objectModel.OrderId);
            sqlParameters.Add(InvoiceNumber, objectModel.InvoiceNumber);
            sqlParameters.Add(InvoiceReference1, objectModel.InvoiceReference1);
            sqlParameters.Add(InvoiceReference2, objectModel.InvoiceReference2);
            sqlParameters.Add(InvoiceReference3, objectModel.InvoiceReference3);
            sqlParameters.Add(ExtraInformation, objectModel.ExtraInformation);
            sqlParameters.Add(TahweelSchemeName, objectModel.TahweelSchemeName);
            sqlParameters.Add(OriginalTxnId, objectModel.OriginalTxnId);
            sqlParameters.Add(AggregatorId, objectModel.AggregatorId);
            sqlParameters.Add(IsCaptured, objectModel.IsCaptured);
            sqlParameters.Add(MerchantBranchId, objectModel.MerchantBranchId);

            return sqlParameters;
        }

        /// <summary>
        /// Wrapes the transaction object into dynamic parameeter that can be passed to stored procedure. For insert operation
        /// </summary>
        /// <returns>The dynamic parameters for the insert procedure.</returns>
        /// <param name="objectModel">The transaction to wrap.</param>
        private static DynamicParameters WrapeObjectInsert(Transaction objectModel)
        {
            // Same list as WrapeObjectUpdate, but without @ID, since SaveTransaction takes the new
            // id from the insert procedure's scalar instead. IsCaptured is also left out, so a
            // newly inserted row gets whatever the procedure sets for that flag.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add(EncryptedTrach2, objectModel.EncryptedTrach2);
            sqlParameters.Add(Date, objectModel.Date);
            sqlParameters.Add(Amount, objectModel.Amount);
            sqlParameters.Add(CVV2, objectModel.CVV2);
            sqlParameters.Add(AcquirerID, objectModel.AcquirerId);
            sqlParameters.Add(MerchantName, objectModel.MerchantName);
            sqlParameters.Add(Mobile, objectModel.Mobile);
            sqlParameters.Add(CardNo, objectModel.CardNo);
            sqlParameters.Add(email, objectModel.Email);
            sqlParameters.Add(signature, objectModel.Signature, System.Data.DbType.Binary, System.Data.ParameterDirection.Input, -1);
            sqlParameters.Add(POSConditionCode, objectModel.PosConditionCode);
            sqlParameters.Add(BatchNo, objectModel.BatchNo);
            sqlParameters.Add(isOfflinePinValid, objectModel.IsOfflinePinValid);
            sqlParameters.Add(isOnlinePinValid, objectModel.IsOnlinePinValid);
            sqlParameters.Add(ISO, objectModel.Iso);
            sqlParameters.Add(MerchantRefID, objectModel.MerchantRefId);
            sqlParameters.Add(ResponseCode, objectModel.ResponseCode);
            sqlParameters.Add(AuthCode, objectModel.AuthCode);
            sqlParameters.Add(RRN, objectModel.RRN);
            sqlParameters.Add(HostDate, objectModel.HostDate);
            sqlParameters.Add(TerminalID, objectModel.TerminalId);
            sqlParameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            sqlParameters.Add(CurrencyID, objectModel.CurrencyId);
            sqlParameters.Add(TransactionMethodID, objectModel.TransactionMethodId);
            sqlParameters.Add(TxnTypeId, objectModel.TxnTypeId);
            sqlParameters.Add(HostRefID, objectModel.HostRefId);
            sqlParameters.Add(MerchantID, objectModel.MerchantId);
            sqlParameters.Add(CardHolderName, objectModel.CardHolderName);
            sqlParameters.Add(ApplicationID, objectModel.ApplicationId);
            sqlParameters.Add(ApplicationName, objectModel.ApplicationName);
            sqlParameters.Add(ApplicationLabel, objectModel.ApplicationLabel);
            sqlParameters.Add(Lat, objectModel.Lat);
            sqlParameters.Add(Lng, objectModel.Lng);
            sqlParameters.Add(SettlementID, objectModel.SettlementId);
            sqlParameters.Add(URN, objectModel.URN);
            sqlParameters.Add(ExternalReceiptNo, objectModel.ExternalReceiptNo);
            sqlParameters.Add(STAN, objectModel.STAN);
            sqlParameters.Add(ReceiptToken, objectModel.ReceiptToken);
            sqlParameters.Add(Reported, objectModel.Reported);
            sqlParameters.Add(InstallCampaign, objectModel.InstallCampaign);
            sqlParameters.Add(DCCTxnId, objectModel.DCCTxnId);
            sqlParameters.Add(IsRefunded, objectModel.IsRefunded);
            sqlParameters.Add(OrderId, objectModel.OrderId);
            sqlParameters.Add(InvoiceNumber, objectModel.InvoiceNumber);
            sqlParameters.Add(InvoiceReference1, objectModel.InvoiceReference1);
            sqlParameters.Add(InvoiceReference2, objectModel.InvoiceReference2);
            sqlParameters.Add(InvoiceReference3, objectModel.InvoiceReference3);
            sqlParameters.Add(ExtraInformation, objectModel.ExtraInformation);
            sqlParameters.Add(TahweelSchemeName, objectModel.TahweelSchemeName);
            sqlParameters.Add(OriginalTxnId, objectModel.OriginalTxnId);
            sqlParameters.Add(AggregatorId, objectModel.AggregatorId);
            sqlParameters.Add(MerchantBranchId, objectModel.MerchantBranchId);

            return sqlParameters;
        }
        #endregion Private helper function to get DynamicParameter for stored procedures

        #region Dashboard
        public static List<FetchDashboardVM> FetchDashboard(DateTime startDate, DateTime endDate, bool isApproved, long bankId)
        {
            // isApproved is required here, so the bank-wide dashboard always filters on one
            // approval state. FetchDashboardTerm and FetchDashboardMerhcantTerm send the same four
            // parameters to their own procedures and differ only in row type.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@StartDate", startDate);
            sqlParameters.Add("@EndDate", endDate);
            sqlParameters.Add("@IsApproved", isApproved);
            sqlParameters.Add("@BankId", bankId);
            List<FetchDashboardVM> fetchDashboardVMs = DataAccessDapper.SelectList<FetchDashboardVM>(true, Procedures.solranex_DashboardFetch, sqlParameters);
            return fetchDashboardVMs;
        }
        public static List<FetchDashboardVM> FetchDashboardForMerchant(DateTime startDate, DateTime endDate, int? merchantRefId, long? merchantBranchId, bool? isApproved = null)
        {
            // The merchant and branch ids are nullable and isApproved defaults to null. A
            // merchant-level call can therefore leave out the approval filter and send @IsApproved
            // as NULL, which the bank-level FetchDashboard cannot do.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@StartDate", startDate);
            sqlParameters.Add("@EndDate", endDate);
            sqlParameters.Add("@MerchantRefID", merchantRefId);
            sqlParameters.Add("@MerchantBranchId", merchantBranchId);
            sqlParameters.Add("@IsApproved", isApproved);
            List<FetchDashboardVM> fetchDashboardVMs = DataAccessDapper.SelectList<FetchDashboardVM>(true, Procedures.solranex_DashboardMerchantFetchTxn, sqlParameters);
            return fetchDashboardVMs;
        }
        public static List<FetchDashboardTerminalVM> FetchDashboardForMerchantTerminal(DateTime startDate, DateTime endDate, int? merchantRefId, long? merchantBranchId)
        {
            // Takes the same date, merchant and branch inputs as FetchDashboardForMerchant but
            // sends no approval filter. The rows map to FetchDashboardTerminalVM.
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@StartDate", startDate);
            sqlParameters.Add("@EndDate", endDate);
            sqlParameters.Add("@MerchantRefID", merchantRefId);
            sqlParameters.Add("@MerchantBranchId", merchantBranchId);
            List<FetchDashboardTerminalVM> fetchDashboardVMs = DataAccessDapper.SelectList<FetchDashboardTerminalVM>(true, Procedures.solranex_DashboardMerchantFetchTerminal, sqlParameters);
            return fetchDashboardVMs;
        }
        public static List<FetchDashboardTermVM> FetchDashboardTerm(DateTime startDate, DateTime endDate, bool isApproved, long bankId)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@StartDate", startDate);
            sqlParameters.Add("@EndDate", endDate);
            sqlParameters.Add("@IsApproved", isApproved);
            sqlParameters.Add("@BankId", bankId);
            List<FetchDashboardTermVM> fetchDashboardVMs = DataAccessDapper.SelectList<FetchDashboardTermVM>(true, Procedures.solranex_DashboardTermFetch, sqlParameters);
            return fetchDashboardVMs;
        }

        public static List<FetchDashboardMerchantVM> FetchDashboardMerhcantTerm(DateTime startDate, DateTime endDate, bool isApproved, long bankId)
        {
            DynamicParameters sqlParameters = new DynamicParameters();
            sqlParameters.Add("@StartDate", startDate);
            sqlParameters.Add("@EndDate", endDate);
            sqlParameters.Add("@IsApproved", isApproved);
            sqlParameters.Add("@BankId", bankId);
            List<FetchDashboardMerchantVM> fetchDashboardMerchantVMs = DataAccessDapper.SelectList<FetchDashboardMerchantVM>(true, Procedures.solranex_DashboardMerchantFetch, sqlParameters);
            return fetchDashboardMerchantVMs;
        }
        #endregion
    }
}
