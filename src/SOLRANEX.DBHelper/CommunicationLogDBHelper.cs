/*
 * Searches, loads, saves and replay-checks communication log records through stored procedures
 * called via DataAccessDapper. Search forwards paging, sort and many filter values from the
 * request. The single-record load and the replay check bind the same terminal and request-time
 * parameter names. SaveCommunicationLog chooses update or insert from the entry's Id and uses
 * Wrape methods that bind values under the @-prefixed name fields.
 */
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CommnuicationLogMessages;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class CommunicationLogDBHelper
    {
        /// <summary>
        /// These are parameter names with the leading @ included, and only the insert wrapper binds
        /// FileIndex and FilePrefix.
        /// </summary>
        private static string Id = "@Id";
        private static string TransactionLogId = "@TransactionLogId";
        private static string MessageTypeId = "@MessageTypeId";
        private static string MessageFormatId = "@MessageFormatId";
        private static string BatchId = "@BatchId";
        private static string InsertionDate = "@InsertionDate";
        private static string LastUpdateDate = "@LastUpdateDate";
        private static string RequestDateTime = "@RequestDateTime";
        private static string ServiceName = "@ServiceName";
        private static string MerchantRefId = "@MerchantRefId";
        private static string TerminalNodeId = "@TerminalNodeId";
        private static string FileIndex = "@FileIndex";
        private static string FilePrefix = "@FilePrefix";

        public static List<SearchCommunicationLog> SearchCommunicationLogs(SearchCommunicationLogReq request)
        {
            DynamicParameters p = new DynamicParameters();
            // Paging and sort values come first, then the filters. Every request value is bound
            // whether or not it is null. TotalCountParam goes in as a plain input value, which is
            // the default direction for DynamicParameters.Add.
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@BatchId", request.BatchId);
            p.Add("@messageTypeId", request.MessageTypeId);
            p.Add("@messageFormatId", request.MessageFormatId);
            p.Add("@dateFrom", request.DateFrom);
            p.Add("@dateto", request.DateTo);
            p.Add("@ticketNo", request.TicketNo);
            p.Add("@TxnTypeId", request.TxnTypeId);
            p.Add("@ResponseCode", request.ResponseCodeId);
            p.Add("@ServiceName", request.ServiceName);
            p.Add("@merchantRefId", request.MerchantRefId);
            p.Add("@terminalNodeId", request.TerminalNodeId);
            p.Add("@TotalCountParam", request.TotalCountParam);

            List<SearchCommunicationLog> accNumbers = DataAccessDapper.SelectList<SearchCommunicationLog>(true, Procedures.solranex_CommunicationLogSearch.ToString(), p);

            return accNumbers;
        }

        public static CommunicationLog GetCommunicationLog(long id)
        {
            // These are declared as nullable locals so the terminal and request-time parameters
            // are bound as explicit nulls, leaving Id as the only lookup value supplied.
            long? terminalId = null;
            string requestDateTime = null;
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            p.Add("@TerminalId", terminalId);
            p.Add("@RequestDateTime", requestDateTime);
            CommunicationLog enitity = DataAccessDapper.SelectSingleObject<CommunicationLog>(true, Procedures.solranex_CommunicationLogSelect.ToString(), p);
            return enitity;
        }

        /// <summary>
        /// Sends the terminal id and the request timestamp string, then converts the scalar to
        /// bool. A null scalar gives false, while a non-zero number or the text "True" gives true.
        /// </summary>
        public static bool CheckRequestReplay(decimal terminalId, string requestDateTime)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@TerminalId", terminalId);
            p.Add("@RequestDateTime", requestDateTime);
            object OutVariable = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_CheckRequestReplay.ToString(), p);

            return System.Convert.ToBoolean(OutVariable);
        }
        public static long SaveCommunicationLog(CommunicationLog entity)
        {
            // The result stays -1 when the entry is null. An Id above 0 runs the update procedure,
            // any other Id runs the insert, and the procedure's scalar is returned as a long, with
            // a null scalar giving 0.
            long id = -1;
            if (entity != null)
            {
                if (entity.Id > 0)//update

                {
                    DynamicParameters parametersUpdate = WrapeObjectUpdate(entity);
                    object objId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_CommunicationLogUpdate.ToString(), parametersUpdate);
                    id = System.Convert.ToInt64(objId);
                }
                else//insert
                {
                    DynamicParameters parametersInsert = WrapeObjectInsert(entity);
                    object objId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_CommunicationLogInsert.ToString(), parametersInsert);
                    id = System.Convert.ToInt64(objId);
                }
            }
            return id;
        }

        /// <summary>
        /// Carries Id but neither FileIndex nor FilePrefix, so eleven values reach the update
        /// procedure.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(CommunicationLog objectModel)
        {
            DynamicParameters rv = new DynamicParameters();
            rv.Add(Id, objectModel.Id);
            rv.Add(TransactionLogId, objectModel.TransactionLogId);
            rv.Add(MessageTypeId, objectModel.MessageTypeId);
            rv.Add(MessageFormatId, objectModel.MessageFormatId);
            rv.Add(BatchId, objectModel.BatchId);
            rv.Add(InsertionDate, objectModel.InsertionDate);
            rv.Add(LastUpdateDate, objectModel.LastUpdateDate);
            rv.Add(RequestDateTime, objectModel.RequestDateTime);
            rv.Add(ServiceName, objectModel.ServiceName);
            rv.Add(MerchantRefId, objectModel.MerchantRefId);
            rv.Add(TerminalNodeId, objectModel.TerminalNodeId);
            return rv;
        }
        /// <summary>
        /// Omits Id and adds FileIndex and FilePrefix, which gives twelve values; neither file
        /// field is in the update set.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(CommunicationLog objectModel)
        {
            DynamicParameters rv = new DynamicParameters();
            rv.Add(TransactionLogId, objectModel.TransactionLogId);
            rv.Add(MessageTypeId, objectModel.MessageTypeId);
            rv.Add(MessageFormatId, objectModel.MessageFormatId);
            rv.Add(BatchId, objectModel.BatchId);
            rv.Add(InsertionDate, objectModel.InsertionDate);
            rv.Add(LastUpdateDate, objectModel.LastUpdateDate);
            rv.Add(RequestDateTime, objectModel.RequestDateTime);
            rv.Add(ServiceName, objectModel.ServiceName);
            rv.Add(MerchantRefId, objectModel.MerchantRefId);
            rv.Add(TerminalNodeId, objectModel.TerminalNodeId);
            rv.Add(FileIndex, objectModel.FileIndex);
            rv.Add(FilePrefix, objectModel.FilePrefix);

            return rv;
        }

    }
}
