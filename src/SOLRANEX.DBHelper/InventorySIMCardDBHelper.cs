/*
 * Reads, saves and searches SIM card inventory records through stored procedures called via
 * DataAccessDapper. Three read methods call the same select procedure and differ only in which of
 * @TerminalNodeId and @Id they set, passing null for the rest. They read by Id, by terminal node,
 * or with neither set to get all cards. Saving chooses update or insert by the entity's Id and
 * builds parameters through private wrappers that share the static parameter-name strings at the
 * end of the class. Reads pass true as the first DataAccessDapper argument and writes pass false.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.TerminalMessages;
using Common.Message.TerminalMessages.InventorySimCard;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SOLRANEX.DBHelper
{
    public class InventorySIMCardDBHelper
    {
        #region public function

        public static FetchInventorySimCardItem GetInventorySIMCard(long id)
        {
            int? terminalNodeId = null;

            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@TerminalNodeId", terminalNodeId);
            parameters.Add("@Id", id);

            FetchInventorySimCardItem plInventorySIMCard = DataAccessDapper.SelectSingleObject<FetchInventorySimCardItem>(
                true,
                Procedures.solranex_InventorySIMCardSelect.ToString(),
                parameters);

            return plInventorySIMCard;
        }

        public static List<InventorySimCard> GetInventorySIMCardByNodeId(int terminalNodeId)
        {
            int? id = null;

            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@TerminalNodeId", terminalNodeId);
            parameters.Add("@Id", id);

            List<InventorySimCard> plInventorySIMCard = DataAccessDapper.SelectList<InventorySimCard>(
                true,
                Procedures.solranex_InventorySIMCardSelect.ToString(),
                parameters);

            return plInventorySIMCard;
        }

        /// <summary>
        /// Both parameters are null, which is the only difference between this call and the by-Id
        /// and by-node reads of the same procedure.
        /// </summary>
        public static List<InventorySimCard> GetAllInventorySIMCards()
        {
            int? terminalNodeId = null;
            int? id = null;

            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@TerminalNodeId", terminalNodeId);
            parameters.Add("@Id", id);

            List<InventorySimCard> plInventorySIMCard = DataAccessDapper.SelectList<InventorySimCard>(
                true,
                Procedures.solranex_InventorySIMCardSelect.ToString(),
                parameters);

            return plInventorySIMCard;
        }

        public static long SaveInventorySIMCard(InventorySimCard entity)
        {
            long id = -1;

            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var parameters = WrapeObjectUpdate(entity);
                    var temp = DataAccessDapper.ExecuteScalar(
                     false,
                     Procedures.solranex_InventorySIMCardUpdate.ToString(),
                     parameters);

                    // Convert.ToInt64 gives 0 for a null scalar and throws if the value is not
                    // numeric, so a returned 0 and -1 mean different outcomes.
                    id = Convert.ToInt64(temp);
                }
                else
                {
                    var parameters = WrapeObjectInsert(entity);
                    var temp = DataAccessDapper.ExecuteScalar(
                     false,
                     Procedures.solranex_InventorySIMCardInsert.ToString(),
                     parameters);

                    id = Convert.ToInt64(temp);
                }
            }

            return id;
        }

        /// <summary>
        /// Pages and sorts with the request's DisplayStart, DisplayLength, SortCol and SortDir, and
        /// filters by BankId and SerialNumber. The request must not be null.
        /// </summary>
        public static List<SearchInventorySimCard> SearchInventorySimCard(
            SearchInventorySimCardReq request)
        {
            var parameters = new DynamicParameters();

            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);

            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@BankId", request.BankId);
            // The search procedure takes the serial as @Serial, which is a different name from the
            // @SerialNumber used by both save wrappers.
            parameters.Add("@Serial", request.SerialNumber);

            var result = DataAccessDapper.SelectList<SearchInventorySimCard>(
                true,
                Procedures.solranex_InventorySimSearch.ToString(),
                parameters);

            return result;
        }



        #endregion public function

        #region private functions

        private static DynamicParameters WrapeObjectUpdate(InventorySimCard objectModel)
        {
            var parameters = new DynamicParameters();

            parameters.Add(Id, objectModel.Id);
            parameters.Add(SerialNumber, objectModel.SerialNumber);
            parameters.Add(PurchasedDate, objectModel.PurchasedDate);
            parameters.Add(DeployDate, objectModel.DeployDate);
            // The model property StatusId is sent under the name held in the StatusID field,
            // "@StatusID".
            parameters.Add(StatusID, objectModel.StatusId);
            parameters.Add(IsDeleted, objectModel.IsDeleted);
            parameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            parameters.Add(Operator, objectModel.Operator);
            parameters.Add(BankId, objectModel.BankId);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(InventorySimCard objectModel)
        {
            var parameters = new DynamicParameters();

            parameters.Add(SerialNumber, objectModel.SerialNumber);
            parameters.Add(PurchasedDate, objectModel.PurchasedDate);
            parameters.Add(DeployDate, objectModel.DeployDate);
            parameters.Add(StatusID, objectModel.StatusId);
            parameters.Add(IsDeleted, objectModel.IsDeleted);
            parameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            parameters.Add(Operator, objectModel.Operator);
            parameters.Add(BankId, objectModel.BankId);
            return parameters;
        }
        #endregion private functions

        #region Params Name

        /// <summary>
        /// These names must match the update and insert procedure parameter names exactly. The
        /// select and search methods write their names inline instead.
        /// </summary>
        private static string Id = "@Id";
        private static string SerialNumber = "@SerialNumber";
        private static string PurchasedDate = "@PurchasedDate";
        private static string DeployDate = "@DeployDate";
        private static string StatusID = "@StatusID";
        private static string IsDeleted = "@IsDeleted";
        private static string TerminalNodeId = "@TerminalNodeId";
        private static string Operator = "@Operator";
        private static string BankId = "@BankId";

        #endregion Params Name
    }
}
