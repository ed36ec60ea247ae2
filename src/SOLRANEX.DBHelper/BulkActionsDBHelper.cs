/*
 * Tracks bulk actions, each tied to a bulk merchant, terminal or approval master record, through
 * DataAccessDapper stored procedures. Callers can list actions by status and on-spot flag, list
 * queued actions by type, or fetch a single action by any of four keys. SaveBulkActions uses the
 * Id to choose between update and insert. Those two paths send different columns: an update
 * carries only the status change and its timestamp, while an insert carries the master links,
 * creation date and flags.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class BulkActionsDBHelper
    {
        #region Properties
        /// <summary>
        /// CreationDate is used only in the insert set and UpdatedDate only in the update set; Id
        /// is sent only on update.
        /// </summary>
        private static string Id = "@Id";
        private static string BulkMerchantMasterId = "@BulkMerchantMasterId";
        private static string BulkTerminalMasterId = "@BulkTerminalMasterId";
        private static string BulkApprovalMasterId = "@BulkApprovalMasterId";
        private static string CreationDate = "@CreationDate";
        private static string UpdatedDate = "@UpdatedDate";
        private static string StatusId = "@StatusId";
        private static string OnSpot = "@OnSpot";
        #endregion

        #region methods

        /// <summary>
        /// Both filters are always sent, so the procedure receives a status and an on-spot flag on
        /// every call; the result is a list.
        /// </summary>
        public static List<BulkActions> GetBulkActionsByStatusId(int statusId, bool onSpot)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@StatusId", statusId);
            queryParameters.Add("@OnSpot", onSpot);
            List<BulkActions> result = DataAccessDapper.SelectList<BulkActions>(true, Procedures.solranex_SelectBulkActionsByStatusId.ToString(), queryParameters);
            return result;
        }

        public static List<BulkActions> GetInQueuedBulkActions(bool onSpot, int typeId)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@TypeId", typeId);
            queryParameters.Add("@OnSpot", onSpot);
            List<BulkActions> result = DataAccessDapper.SelectList<BulkActions>(true, Procedures.solranex_SelectInQueuedBulkActions.ToString(), queryParameters);
            return result;
        }

        public static BulkActions GetBulkActions(int? id, long? bulkMerchantMasterId, long? bulkTerminalMasterId, long? bulkApprovalMasterId)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", id);
            queryParameters.Add("@BulkMerchantMasterId", bulkMerchantMasterId);
            queryParameters.Add("@BulkTerminalMasterId", bulkTerminalMasterId);
            queryParameters.Add("@BulkApprovalMasterId", bulkApprovalMasterId);
            BulkActions result = DataAccessDapper.SelectSingleObject<BulkActions>(true, Procedures.solranex_BulkActionsSelect.ToString(), queryParameters);
            return result;
        }

        /// <summary>
        /// A positive Id updates and anything else inserts; a null entity returns -1. The scalar
        /// goes through Convert.ToInt32, so a null scalar gives 0 and a value above the int range
        /// throws an OverflowException.
        /// </summary>
        public static int SaveBulkActions(BulkActions entity)
        {
            int recentRelatedEntityID = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {

                    var queryParameters = WrapeObjectUpdate(entity);
                    object relatedEntityObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkActionsUpdate.ToString(), queryParameters);
                    recentRelatedEntityID = Convert.ToInt32(relatedEntityObject);

                }
                else
                {

                    var queryParameters = WrapeObjectInsert(entity);
                    object relatedEntityObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkActionsInsert.ToString(), queryParameters);
                    recentRelatedEntityID = Convert.ToInt32(relatedEntityObject);
                }
            }
            return recentRelatedEntityID;
        }

        /// <summary>
        /// Only Id, UpdatedDate and StatusId are sent, so changes to the master ids, CreationDate
        /// or OnSpot on an existing entity are not passed by a save. The caller sets UpdatedDate
        /// before saving.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BulkActions objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(Id, objectModel.Id);
            queryParameters.Add(UpdatedDate, objectModel.UpdatedDate);
            queryParameters.Add(StatusId, objectModel.StatusId);
            return queryParameters;
        }

        /// <summary>
        /// Sends the three master ids, even when they are null, together with CreationDate,
        /// StatusId and OnSpot; UpdatedDate is left out of a new row's parameters.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BulkActions objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(BulkMerchantMasterId, objectModel.BulkMerchantMasterId);
            queryParameters.Add(BulkTerminalMasterId, objectModel.BulkTerminalMasterId);
            queryParameters.Add(BulkApprovalMasterId, objectModel.BulkApprovalMasterId);
            queryParameters.Add(CreationDate, objectModel.CreationDate);
            queryParameters.Add(StatusId, objectModel.StatusId);
            queryParameters.Add(OnSpot, objectModel.OnSpot);
            return queryParameters;
        }

        #endregion

    }
}
