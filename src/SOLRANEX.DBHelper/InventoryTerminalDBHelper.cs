/*
 * Reads, searches, checks and saves inventory terminal rows through stored procedures, using
 * Dapper DynamicParameters and the shared DataAccessDapper helper. Three lookups share one select
 * procedure and differ only in which of @Id and @TerminalNodeId is set and which is null. The
 * serial-number lookup, deploy listing, existence check and paged search each call their own
 * procedure. SaveInventoryTerminal chooses insert or update from the entity Id and gets its
 * parameters from the private Wrape builders, which rely on the parameter-name fields declared
 * below the region.
 */
using Common.Constants;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class InventoryTerminalDBHelper
    {

        //Inventory Terminal Set
        #region Inventory Terminal Set
        public static Common.DbPropertyLayer.InventoryTerminal GetInventoryTerminal(int Id)
        {
            DynamicParameters param = new DynamicParameters();
            // Both keys are always sent, and setting @TerminalNodeId to null leaves @Id as the
            // only value given to the shared select procedure.
            param.Add("@TerminalNodeId", null);
            param.Add("@Id", Id);
            Common.DbPropertyLayer.InventoryTerminal item = SOLRANEX.Data.DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.InventoryTerminal>(true, Procedures.solranex_InventoryTerminalSelect.ToString(), param);

            return item;

        }

        public static Common.DbPropertyLayer.InventoryTerminal GetInventoryTerminalByNodeId(int terminalNodeId)
        {
            DynamicParameters param = new DynamicParameters();
            param.Add("@TerminalNodeId", terminalNodeId);
            // This mirrors GetInventoryTerminal, except that here @Id is null and the node id
            // carries the lookup.
            param.Add("@Id", null);
            Common.DbPropertyLayer.InventoryTerminal item = SOLRANEX.Data.DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.InventoryTerminal>(true, Procedures.solranex_InventoryTerminalSelect.ToString(), param);

            return item;

        }

        public static List<Common.DbPropertyLayer.InventoryTerminal> GetInventoryTerminals()
        {
            DynamicParameters param = new DynamicParameters();
            // Both keys are null, and the results are read as a list rather than as a single
            // object.
            param.Add("@TerminalNodeId", null);
            param.Add("@Id", null);
            List<Common.DbPropertyLayer.InventoryTerminal> item = SOLRANEX.Data.DataAccessDapper.SelectList<Common.DbPropertyLayer.InventoryTerminal>(true, Procedures.solranex_InventoryTerminalSelect.ToString(), param);

            return item;

        }

        public static List<Common.DbPropertyLayer.InventoryTerminal> GetTerminalsForDeploy(int MerchantRefID)
        {
            DynamicParameters param = new DynamicParameters();

            // The caller's MerchantRefID is sent under the name @BankId.
            param.Add("@BankId", MerchantRefID);

            List<Common.DbPropertyLayer.InventoryTerminal> item = SOLRANEX.Data.DataAccessDapper.SelectList<Common.DbPropertyLayer.InventoryTerminal>(true, Procedures.solranex_InventoryTerminalSelectForDeploy.ToString(), param);

            return item;
        }

        public static List<Common.DbPropertyLayer.SearchInventoryTerminal> SearchInventoryTerminal(Common.Message.TerminalMessages.SearchInventoryTerminalReq request)
        {
            DynamicParameters param = new DynamicParameters();

            // Twelve values go in as given: paging (DisplayStart, DisplayLength), sort column and
            // direction, then the serial, status, type, model, date range, bank and aggregator
            // filters, and the request must be non-null.
            param.Add("@DisplayLength", request.DisplayLength);
            param.Add("@DisplayStart", request.DisplayStart);
            param.Add("@SortCol", request.SortCol);
            param.Add("@SortDir", request.SortDir);
            param.Add("@TerminalSerial", request.TerminalSerial);
            param.Add("@StatusID", request.StatusID);
            param.Add("@TerminalTypeId", request.TerminalTypeId);
            param.Add("@TerminalModelId", request.TerminalModelId);
            param.Add("@StartDate", request.StartDate);
            param.Add("@EndDate", request.EndDate);
            param.Add("@BankId", request.BankId);
            param.Add("@AggregatorId", request.AggregatorId);

            List<Common.DbPropertyLayer.SearchInventoryTerminal> item = SOLRANEX.Data.DataAccessDapper.SelectList<Common.DbPropertyLayer.SearchInventoryTerminal>(true, Procedures.solranex_InventoryTerminalSearch.ToString(), param);

            return item;
        }

        public static Common.DbPropertyLayer.InventoryTerminal GetInventoryTerminalBySerialNumber(string serialNumber)
        {
            
            DynamicParameters param = new DynamicParameters();

            // Only @SerialNumber is sent, and it goes to a procedure separate from the shared
            // select.
            param.Add("@SerialNumber", serialNumber);

            Common.DbPropertyLayer.InventoryTerminal item = SOLRANEX.Data.DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.InventoryTerminal>(true, Procedures.solranex_InventoryTerminalBySerialNumber.ToString(), param);

            return item;
        }

        public static Boolean CheckInventoryTerminalExist(int id, string serialNumber)
        {

            DynamicParameters param = new DynamicParameters();

            // Both the id and the serial are passed to the check procedure.
            param.Add("@Id", id);
            param.Add("@SerialNumber", serialNumber);

            object exist = SOLRANEX.Data.DataAccessDapper.ExecuteScalar(true, Procedures.solranex_InventoryTerminalCheck.ToString(), param);

            // A null scalar converts to false and any nonzero numeric result to true, so 1 gives
            // true and 0 gives false.
            return Convert.ToBoolean(exist);
        }


        public static int SaveInventoryTerminal(Common.DbPropertyLayer.InventoryTerminal entity)
        {
            // The result stays -1 when entity is null, and no database call is made.
            int id = -1;

            if (entity != null)
            {
                // An Id above zero selects update, while 0 or a negative id selects insert.
                if (entity.Id > 0)
                {
                    DynamicParameters objParams = WrapeObjectUpdate(entity);

                    object retValue = SOLRANEX.Data.DataAccessDapper.ExecuteScalar(false, Procedures.solranex_InventoryTerminalUpdate.ToString(), objParams);

                    // The scalar is narrowed to int, so null gives 0 and a value outside the Int32
                    // range throws OverflowException.
                    id = Convert.ToInt32(retValue);
                }
                else
                {
                    DynamicParameters objParams = WrapeObjectInsert(entity);
                    object retValue = SOLRANEX.Data.DataAccessDapper.ExecuteScalar(false, Procedures.solranex_InventoryTerminalInsert.ToString(), objParams);

                    id = Convert.ToInt32(retValue);
                }

            }

            return id;

        }


        #endregion

        private static string Id = "@" + "Id";
        private static string SerialNumber = "@" + "SerialNumber";
        private static string PurchasedDate = "@" + "PurchasedDate";
        private static string DeployDate = "@" + "DeployDate";
        private static string StatusID = "@" + "StatusID";
        private static string IsDeleted = "@" + "IsDeleted";
        private static string TerminalNodeId = "@" + "TerminalNodeId";
        private static string TerminalTypeId = "@" + "TerminalTypeId";
        private static string TerminalModelId = "@" + "TerminalModelId";
        private static string BankId = "@" + "BankId";

        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.InventoryTerminal objectModel)
        {

            DynamicParameters objParams = new DynamicParameters();

            // The update sends all ten parameters, @Id first, each copied straight from the model.
            objParams.Add(Id, objectModel.Id);
            objParams.Add(SerialNumber, objectModel.SerialNumber);
            objParams.Add(PurchasedDate, objectModel.PurchasedDate);
            objParams.Add(DeployDate, objectModel.DeployDate);
            // The parameter is spelled @StatusID while the model property is StatusId.
            objParams.Add(StatusID, objectModel.StatusId);
            objParams.Add(IsDeleted, objectModel.IsDeleted);
            objParams.Add(TerminalNodeId, objectModel.TerminalNodeId);
            objParams.Add(TerminalTypeId, objectModel.TerminalTypeId);
            objParams.Add(TerminalModelId, objectModel.TerminalModelId);
            objParams.Add(BankId, objectModel.BankId);

            return objParams;
        }

        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.InventoryTerminal objectModel)
        {

            DynamicParameters objParams = new DynamicParameters();
            
            // These are the same fields as in the update builder except @Id, so an insert never
            // sends the entity's Id.
            objParams.Add(SerialNumber, objectModel.SerialNumber);
            objParams.Add(PurchasedDate, objectModel.PurchasedDate);
            objParams.Add(DeployDate, objectModel.DeployDate);
            objParams.Add(StatusID, objectModel.StatusId);
            objParams.Add(IsDeleted, objectModel.IsDeleted);
            objParams.Add(TerminalNodeId, objectModel.TerminalNodeId);
            objParams.Add(TerminalTypeId, objectModel.TerminalTypeId);
            objParams.Add(TerminalModelId, objectModel.TerminalModelId);
            objParams.Add(BankId, objectModel.BankId);

            return objParams;
        }
    }
}
