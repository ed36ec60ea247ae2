/*
 * Reads, saves and searches exception log rows through stored procedures, with parameters built as
 * Dapper DynamicParameters. A log can be fetched singly by id, as a list, filtered by a
 * communication log id, or by a paged search. SaveExceptionLog chooses update or insert from the
 * entity's Id, and two private builders fill in the parameters. The two builders send different
 * column sets. Reads pass true as the first DataAccessDapper argument and saves pass false.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using Dapper;
using System.Data;
using System.Data.Common;

using Common.Constants;
using Common.Message;
using Common.Message.CommnuicationLogMessages;

namespace SOLRANEX.DBHelper
{
   public class ExceptionLogDBHelper
    {
        private static string Id = "@Id";
        private static string Data = "@Data";
        private static string CommunicationLogId = "@CommunicationLogId";
        /// <summary>
        /// This string field is named DateTime, so inside this class the bare name DateTime
        /// resolves to the field rather than System.DateTime. New code here that needs the type
        /// must write System.DateTime.
        /// </summary>
        private static string DateTime = "@DateTime";
        private static string FileIndex = "@FileIndex";
        private static string FilePrefix = "@FilePrefix";

        public static ExceptionLog GetExceptionLog(long id)
        {
            var pm = new DynamicParameters();
            pm.Add("@Id", id);


            var returnValue = DataAccessDapper.SelectSingleObject<ExceptionLog>(true, Procedures.solranex_ExceptionLogSelect.ToString(), pm);
            return returnValue;
        }

        public static List<ExceptionLog> GetAllExceptionLogs()
        {
            // A typed null long? is sent as @Id to the same select procedure GetExceptionLog uses,
            // and the rows come back as a list instead of one object.
            long? id = null;
            var pm = new DynamicParameters();
            pm.Add("@Id", id);


            var returnValue = DataAccessDapper.SelectList<ExceptionLog>(true, Procedures.solranex_ExceptionLogSelect.ToString(), pm);
            return returnValue;
        }

        public static List<ExceptionLog> GetAllExceptionLogsByCommunicationLog(long CommunicationMessageId)
        {
            var pm = new DynamicParameters();
            // The parameter name sent is @LogId, not @CommunicationLogId, although the value is
            // the communication log id.
            pm.Add("@LogId", CommunicationMessageId);


            var returnValue = DataAccessDapper.SelectList<ExceptionLog>(true, Procedures.solranex_ExceptionLogSelectByCommunicationLog.ToString(), pm);
            return returnValue;
        }

        public static long SaveExceptionLog(ExceptionLog entity)
        {
            // Stays -1 for a null entity, with no procedure called. Otherwise it holds the scalar
            // the procedure returns, converted to long; a null scalar gives 0.
            long returnValue = -1;
            if (entity != null)
            {
                // Id 12 runs the update procedure; an Id of 0 or below runs the insert.
                if (entity.Id > 0)
                {
                    var pm = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ExceptionLogUpdate.ToString(), pm);
                    returnValue = Convert.ToInt64(result);
                }
                else
                {
                    var pm = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ExceptionLogInsert.ToString(), pm);
                    returnValue = Convert.ToInt64(result);
                   
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Update sends Id, Data, CommunicationLogId and DateTime only; FileIndex and FilePrefix
        /// are sent just by the insert builder.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(ExceptionLog objectModel)
        {
            var pm = new DynamicParameters();
            pm.Add(Id, objectModel.Id, null, ParameterDirection.Input);
            pm.Add(Data, objectModel.Data, null, ParameterDirection.Input);
            pm.Add(CommunicationLogId, objectModel.CommunicationLogId, null, ParameterDirection.Input);
            pm.Add(DateTime, objectModel.DateTime, null, ParameterDirection.Input);
            

            return pm;
        }
        private static DynamicParameters WrapeObjectInsert(ExceptionLog objectModel)
        {
            var pm = new DynamicParameters();
            pm.Add(Data, objectModel.Data, null, ParameterDirection.Input);
            pm.Add(CommunicationLogId, objectModel.CommunicationLogId, null, ParameterDirection.Input);
            pm.Add(DateTime, objectModel.DateTime, null, ParameterDirection.Input);
            pm.Add(FileIndex, objectModel.FileIndex, null, ParameterDirection.Input);
            pm.Add(FilePrefix, objectModel.FilePrefix, null, ParameterDirection.Input);

            return pm;
        }


        /// <summary>
        /// Paging, sort, date-range and ticket values are all sent as plain input parameters,
        /// TotalCountParam included. A null request throws NullReferenceException at the first Add.
        /// </summary>
        public static List<ExceptionLog> SearchExceptionLogs(SearchExceptionLogReq request)
        {
            var pm = new DynamicParameters();
            pm.Add("@DisplayLength", request.DisplayLength);
            pm.Add("@DisplayStart", request.DisplayStart);
            pm.Add("@SortCol", request.SortCol);
            pm.Add("@SortDir", request.SortDir);
            pm.Add("@dateFrom", request.DateFrom);
            pm.Add("@dateto", request.DateTo);
            pm.Add("@ticketNo", request.TicketNo);
            pm.Add("@TotalCountParam", request.TotalCountParam);


            var returnValue = DataAccessDapper.SelectList<ExceptionLog>(true, Procedures.solranex_ExceptionLogSearch.ToString(), pm);
            return returnValue;

        }

    }

}
