/*
 * Saves system event log entries and searches them through stored procedures. A positive ID
 * selects the update procedure, anything else the insert procedure, and the returned scalar is
 * converted to a long. A null entity returns -1 with no call made. The two wrap methods build the
 * parameter sets from the static name fields but do not send the same parameters. The search call
 * passes paging, sort, date range and event type filters from the request.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using System.Collections.Generic;
    using SOLRANEX.Utilities;
    using SOLRANEX.Data;
    using Common.Message;
    using Common.DbPropertyLayer;
    using Dapper;
    using Common.Constants;
    using Framework.Definitions;
    using SystemLogMessages = Common.Message.SystemLogMessages;

    public class SystemEventLogDBHelper
    {
        private static string ID = "@ID";
        private static string DateTime = "@DateTime";
        private static string EventData = "@EventData";
        private static string EventType = "@EventType";
        private static string EventSubType = "@EventSubType";
        private static string ParentEventLogID = "@ParentEventLogID";
        private static string FileIndex = "@FileIndex";


        public static long SaveSystemEventLog(SystemEventLog entity)
        {
            long result = -1;
            if (entity != null)
            {
                // The ID, in capitals, is the property that chooses the path: ID 0 leads to
                // insert, and ID 5 leads to update.
                if (entity.ID > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SystemEventLogUpdate.ToString(), p);
                    // If the update procedure returns a null scalar, Convert.ToInt64 gives 0.
                    result = Convert.ToInt64(rID);
                }
                else
                {

                    DynamicParameters p = WrapeObjectInsert(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SystemEventLogInsert.ToString(), p);
                    result = Convert.ToInt64(rID);
                }
            }

            return result;
        }

        /// <summary>
        /// The request must not be null because its members are read immediately.
        /// </summary>
        public static List<SearchSystemLog> SearchSystemLogs(SystemLogMessages.SearchSystemLogReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            // The date range bounds go into "@DateTimeFrom" and "@DateTimeTo", which differ from
            // the "@DateTime" name used when saving.
            p.Add("@DateTimeFrom", request.DateTimeFrom);
            p.Add("@DateTimeTo", request.DateTimeTo);
            p.Add("@EventType", request.EventType);
            p.Add("@EventSubType", request.EventSubType);
     

            var searchedItems = DataAccessDapper.SelectList<SearchSystemLog>(true, Procedures.solranex_SystemLogSearch.ToString(), p);
            return searchedItems;
        }

        /// <summary>
        /// The update set sends ID, DateTime, EventType, EventSubType and ParentEventLogID, but no
        /// FileIndex.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(SystemEventLog objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(ID, objectModel.ID);
            p.Add(DateTime, objectModel.DateTime);
            p.Add(EventType, objectModel.EventType);
            p.Add(EventSubType, objectModel.EventSubType);
            p.Add(ParentEventLogID, objectModel.ParentEventLogId);
            return p;
        }

        /// <summary>
        /// FileIndex is sent only here, at insert time, and the ID is left out.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(SystemEventLog objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(DateTime, objectModel.DateTime);
            p.Add(EventType, objectModel.EventType);
            p.Add(EventSubType, objectModel.EventSubType);
            p.Add(ParentEventLogID, objectModel.ParentEventLogId);
            p.Add(FileIndex, objectModel.FileIndex);
            return p;
        }
    }
}
