/*
 * Stores and queries inventory paper roll history records by calling stored procedures through
 * DataAccessDapper with Dapper DynamicParameters. The save method uses the entity's Id to pick the
 * update or the insert procedure. It builds the parameters with one of two private wrappers and
 * converts the scalar the procedure returns into a long. The wrappers take their parameter names
 * from the static strings at the end of the class, while the delete and the search write their
 * names inline. Reads pass true as the first DataAccessDapper argument and writes pass false.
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
    public class InventoryItems_PaperRollHistoryDBHelper
    {
        #region public function

        public static bool DeleteByInventoryPaperRollId(long id = 0, long inventory_PaperRollId = 0)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@Id", id);
            parameters.Add("@inventory_PaperRollId", inventory_PaperRollId);

            bool result = DataAccessDapper.ExecuteNoneQuery(
                false,
                Procedures.solranex_InventoryItems_PaperRollHistoryDelete.ToString(),
                parameters);

            return result;
        }

        /// <summary>
        /// Returns -1 only when entity is null. An Id above 0 selects the update procedure, and 0
        /// or any negative Id selects the insert procedure, so a new record must arrive with an Id
        /// of 0 or less.
        /// </summary>
        public static long SaveInventoryItems_PaperRollHistory(InventoryItemsPaperRollHistory entity)
        {
            long id = -1;

            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var parameters = WrapeObjectUpdate(entity);
                    var temp = DataAccessDapper.ExecuteScalar(
                     false,
                     Procedures.solranex_InventoryItems_PaperRollHistoryUpdate.ToString(),
                     parameters);

                    // Convert.ToInt64 turns a null scalar into 0 and throws on a value that is not
                    // numeric. A caller therefore sees 0, not -1, when the procedure returns
                    // nothing.
                    id = Convert.ToInt64(temp);
                }
                else
                {
                    var parameters = WrapeObjectInsert(entity);
                    var temp = DataAccessDapper.ExecuteScalar(
                     false,
                     Procedures.solranex_InventoryItems_PaperRollHistoryInsert.ToString(),
                     parameters);

                    id = Convert.ToInt64(temp);
                }
            }

            return id;
        }

        /// <summary>
        /// Passes paging (DisplayStart, DisplayLength) and sorting (SortCol, SortDir) straight from
        /// the request and filters by InventoryPaperRollId. The request must not be null, since
        /// every value is read from it.
        /// </summary>
        public static List<SearchInventoryPaperRollHistory> SearchInventoryPaperRollHistory(
            SearchInventoryPaperRollHistoryReq request)
        {
            var parameters = new DynamicParameters();

            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);

            parameters.Add("@SortDir", request.SortDir);

            parameters.Add("@InventoryPaperRollId", request.InventoryPaperRollId);

            var result = DataAccessDapper.SelectList<SearchInventoryPaperRollHistory>(
                true,
                Procedures.solranex_InventoryPaperRollHistorySearch.ToString(),
                parameters);

            return result;
        }

        #endregion public function

        #region private functions

        private static DynamicParameters WrapeObjectUpdate(InventoryItemsPaperRollHistory objectModel)
        {
            var parameters = new DynamicParameters();

            parameters.Add(Id, objectModel.Id);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(UserId, objectModel.UserId);
            parameters.Add(Qty, objectModel.Qty);
            parameters.Add(TrxType, objectModel.TrxType);
            parameters.Add(Reason, objectModel.Reason);
            parameters.Add(Inventory_PaperRoll_Id, objectModel.Inventory_PaperRoll_Id);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(InventoryItemsPaperRollHistory objectModel)
        {
            var parameters = new DynamicParameters();

            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(UserId, objectModel.UserId);
            parameters.Add(Qty, objectModel.Qty);
            parameters.Add(TrxType, objectModel.TrxType);
            parameters.Add(Reason, objectModel.Reason);
            parameters.Add(Inventory_PaperRoll_Id, objectModel.Inventory_PaperRoll_Id);

            return parameters;
        }
        #endregion private functions

        #region Params Name

        /// <summary>
        /// These names must match the update and insert procedure parameter names exactly, and both
        /// wrappers share them.
        /// </summary>
        private static string Id = "@Id";
        private static string ActionDate = "@ActionDate";
        private static string UserId = "@UserId";
        private static string Qty = "@Qty";
        private static string TrxType = "@TrxType";
        private static string Reason = "@Reason";
        private static string Inventory_PaperRoll_Id = "@Inventory_PaperRoll_Id";

        #endregion Params Name
    }
}
