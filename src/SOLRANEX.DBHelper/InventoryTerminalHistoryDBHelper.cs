/*
 * Reads, searches, saves and deletes terminal inventory history records through stored procedures
 * called via DataAccessDapper. The list read and the search both filter by inventory id, and the
 * search adds paging and sorting. Saving uses the entity's Id to pick update or insert and builds
 * parameters with private wrappers that use the static names at the end of the class. It then
 * converts the procedure's scalar to a long. Reads pass true as the first DataAccessDapper
 * argument and writes pass false.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.TerminalMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SOLRANEX.DBHelper
{
    public class InventoryTerminalHistoryDBHelper
    {
       
        public static List<InventoryTerminalHistory> GetAllInventoryTerminal_Histories(int InventoryId)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@Id", null);
            parameters.Add("@InventoryId", InventoryId);

            List<InventoryTerminalHistory> InventoryTerminal_Histories = DataAccessDapper.SelectList<InventoryTerminalHistory>(
                true,
                Procedures.solranex_InventoryTerminal_HistorySelect.ToString(),
                parameters);

            return InventoryTerminal_Histories;
        }

        /// <summary>
        /// Pages by DisplayStart and DisplayLength, sorts by SortCol and SortDir, and filters by
        /// InventoryId. All of these come from the request, which must not be null.
        /// </summary>
        public static List<SearchInventoryTerminalHistory> SearchInventoryTerminalHistory(SearchInventoryTerminalHistoryReq request)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);

            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@InventoryId", request.InventoryId);

            var result = DataAccessDapper.SelectList<SearchInventoryTerminalHistory>(
                true,
                Procedures.solranex_InventoryTerminalHistorySearch.ToString(),
                parameters);

            return result;
        }

        /// <summary>
        /// Returns -1 only for a null entity. An Id above 0 updates the record, while an Id of 0 or
        /// below inserts a new one.
        /// </summary>
        public static long SaveInventoryTerminal_History(InventoryTerminalHistory entity)
        {
            long id = -1;

            if (entity != null)
            {
                //Update
                if (entity.Id > 0)
                {
                    var parameters = WrapeObjectUpdate(entity);
                    var temp = DataAccessDapper.ExecuteScalar(
                     false,
                     Procedures.solranex_InventoryTerminal_HistoryUpdate.ToString(),
                     parameters);

                    // A null scalar becomes 0 through Convert.ToInt64, and a scalar that is not
                    // numeric throws.
                    id = Convert.ToInt64(temp);
                }
                //insert
                else
                {
                    var parameters = WrapeObjectInsert(entity);
                    var temp = DataAccessDapper.ExecuteScalar(
                     false,
                     Procedures.solranex_InventoryTerminal_HistoryInsert.ToString(),
                     parameters);

                    id = Convert.ToInt64(temp);
                }
            }

            return id;
        }

        private static DynamicParameters WrapeObjectUpdate(InventoryTerminalHistory objectModel)
        {
            var parameters = new DynamicParameters();

            parameters.Add(Id, objectModel.Id);
            parameters.Add(Action, objectModel.Action);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(UserId, objectModel.UserId);
            parameters.Add(Notes, objectModel.Notes);
            parameters.Add(TerminalStatusId, objectModel.TerminalStatusId);
            parameters.Add(InventoryId, objectModel.InventoryId);
            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(InventoryTerminalHistory objectModel)
        {
            var parameters = new DynamicParameters();

            parameters.Add(Action, objectModel.Action);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(UserId, objectModel.UserId);
            parameters.Add(Notes, objectModel.Notes);
            parameters.Add(TerminalStatusId, objectModel.TerminalStatusId);
            parameters.Add(InventoryId, objectModel.InventoryId);

            return parameters;
        }

        /// <summary>
        /// Sends only entity.Id, so the entity must not be null and its other fields are ignored.
        /// Returns the ExecuteNoneQuery flag.
        /// </summary>
        public static bool DeleteObject(InventoryTerminalHistory entity)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@Id", entity.Id);

            bool result = DataAccessDapper.ExecuteNoneQuery(
                false,
                Procedures.solranex_InventoryTerminal_HistoryDelete.ToString(),
                parameters);

            return result;
        }

        #region Params Name

        /// <summary>
        /// Only the two wrappers use these names, and they must match the update and insert
        /// procedure parameter names.
        /// </summary>
        private static string Id = "@Id";
        private static string Action = "@Action";
        private static string ActionDate = "@ActionDate";
        private static string UserId = "@UserId";
        private static string Notes = "@Notes";
        private static string TerminalStatusId = "@TerminalStatusId";
        private static string InventoryId = "@InventoryId";

        #endregion Params Name
    }
}
