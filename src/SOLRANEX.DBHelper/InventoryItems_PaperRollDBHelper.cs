/*
 * Reads and writes paper-roll inventory rows through stored procedures, using Dapper
 * DynamicParameters and the shared DataAccessDapper helper. The id lookup, the full list and the
 * paged search each build their parameters inline. SaveInventoryTerminal-style saving is done by
 * SaveInventoryItems_PaperRoll, which picks insert or update from the entity's Id and gets its
 * parameters from the two private Wrape builders, which share the parameter-name fields. Read
 * calls pass true as the first DataAccessDapper argument and write calls pass false.
 */
using Common.Constants;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class InventoryItems_PaperRollDBHelper
    {

        //InventoryItems_PaperRoll Set
        #region InventoryItems_PaperRoll Set

        private static string Id = "@Id";
        /// <summary>
        /// These parameter names are used only by the Wrape builders, since the read methods write
        /// their names as literals, so changing a value here affects only save calls.
        /// </summary>
        private static string Location = "@Location";
        private static string Qty = "@Qty";
        private static string BankId = "@BankId";
        private static string IsDeleted = "@IsDeleted";

        public static Common.DbPropertyLayer.FetchInventoryPaperRollItem GetInventoryItems_PaperRoll(long id)
        {
            DynamicParameters param = new DynamicParameters();

            param.Add("@Id", id);

            // The list call uses this same procedure, but here a single row is mapped to
            // FetchInventoryPaperRollItem, which is a different type from the
            // InventoryItemsPaperRoll rows the list returns.
            Common.DbPropertyLayer.FetchInventoryPaperRollItem item = SOLRANEX.Data.DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.FetchInventoryPaperRollItem>(true, Procedures.solranex_InventoryItems_PaperRollSelect.ToString(), param);

            return item;

        }


        public static List<Common.DbPropertyLayer.InventoryItemsPaperRoll> GetAllInventoryItems_PaperRolls()
        {
            DynamicParameters param = new DynamicParameters();

            // Sending null for @Id calls the same select procedure as the single lookup, and every
            // returned row is mapped into the list.
            param.Add("@Id", null);

            List<Common.DbPropertyLayer.InventoryItemsPaperRoll> item = SOLRANEX.Data.DataAccessDapper.SelectList<Common.DbPropertyLayer.InventoryItemsPaperRoll>(true, Procedures.solranex_InventoryItems_PaperRollSelect.ToString(), param);

            return item;

        }


        public static long SaveInventoryItems_PaperRoll(Common.DbPropertyLayer.InventoryItemsPaperRoll entity)
        {
            // The result stays -1 when entity is null, and no database call is made.
            long id = -1;

            if (entity != null)
            {
                // Any Id above zero is treated as an existing row and updated, while zero or a
                // negative id goes to insert, so Id 0 reaches the insert procedure.
                if (entity.Id > 0)
                {
                    DynamicParameters objParams = WrapeObjectUpdate(entity);

                    object retValue = SOLRANEX.Data.DataAccessDapper.ExecuteScalar(false, Procedures.solranex_InventoryItems_PaperRollUpdate.ToString(), objParams);

                    // The procedure's scalar becomes the returned id, and a null scalar converts
                    // to 0.
                    id = Convert.ToInt64(retValue);
                }
                else
                {
                    DynamicParameters objParams = WrapeObjectInsert(entity);
                    object retValue = SOLRANEX.Data.DataAccessDapper.ExecuteScalar(false, Procedures.solranex_InventoryItems_PaperRollInsert.ToString(), objParams);

                    id = Convert.ToInt64(retValue);
                }

            }

            return id;

        }

        public static List<Common.DbPropertyLayer.SearchInventoryPaperRoll> SearchInventoryPaperRoll(Common.Message.TerminalMessages.SearchInventoryPaperRollReq request)
        {
            DynamicParameters param = new DynamicParameters();

            // The request must be non-null, and the paging, sort, BankId and Location values are
            // passed through unchanged.
            param.Add("@DisplayLength", request.DisplayLength);
            param.Add("@DisplayStart", request.DisplayStart);
            param.Add("@SortCol", request.SortCol);
            param.Add("@SortDir", request.SortDir);
            param.Add("@BankId", request.BankId);
            param.Add("@Location", request.Location);


            List<Common.DbPropertyLayer.SearchInventoryPaperRoll> item = SOLRANEX.Data.DataAccessDapper.SelectList<Common.DbPropertyLayer.SearchInventoryPaperRoll>(true, Procedures.solranex_InventoryPaperRollSearch.ToString(), param);

            return item;
        }

        #endregion

        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.InventoryItemsPaperRoll objectModel)
        {

            DynamicParameters objParams = new DynamicParameters();

            objParams.Add(Id, objectModel.Id);
            objParams.Add(Location, objectModel.Location);
            objParams.Add(Qty, objectModel.Qty);

            objParams.Add(BankId, objectModel.BankId);
            objParams.Add(IsDeleted, objectModel.IsDeleted);
            

            return objParams;
        }

        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.InventoryItemsPaperRoll objectModel)
        {

            DynamicParameters objParams = new DynamicParameters();

            objParams.Add(Location, objectModel.Location);
            objParams.Add(Qty, objectModel.Qty);

            objParams.Add(BankId, objectModel.BankId);
            objParams.Add(IsDeleted, objectModel.IsDeleted);

            return objParams;
        }
    }
}
