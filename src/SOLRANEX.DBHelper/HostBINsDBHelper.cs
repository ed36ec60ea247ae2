/*
 * Reads, deletes and saves HostBINs rows through named procedures. Lists come either by host ref
 * id or for all hosts, and delete goes by Id. SaveHostBINs picks insert or update from the
 * entity's Id. Before the save sends anything, the private wrappers turn the entity into named
 * parameters keyed by the static name fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class HostBINsDBHelper
    {
        static string Id = "@Id";
        static string HostRefID = "@HostRefID";
        static string BIN = "@BIN";
        static string CreateDate = "@CreateDate";

        public static List<HostBINs> SelectHostBINListByHostRefId(int hostRefId)
        {
            DynamicParameters p = new DynamicParameters();
            // Uses a literal equal to the HostRefID field's text, so both must change together if
            // the parameter name changes.
            p.Add("@HostRefID", hostRefId);

            List<HostBINs> objectModelList = DataAccessDapper.SelectList<HostBINs>(true, Procedures.solranex_HostBINsSelectByHostRefId.ToString(), p);
            return objectModelList;
        }

        public static List<HostBINs> SelectAllHostBIN()
        {
            List<HostBINs> objectModelList = DataAccessDapper.SelectList<HostBINs>(true, Procedures.solranex_HostBINsSelectAll.ToString());
            return objectModelList;
        }

        public static bool DeleteHostBINById(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);

            // The boolean result comes straight from ExecuteNoneQuery; this method adds no check
            // of its own.
            bool returnValue = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_HostBINsDelete.ToString(), p);
            return returnValue;
        }

        public static long SaveHostBINs(HostBINs entity)
        {
            // Stays -1 when entity is null. An Id of 0 or below means a new row, so Id 5 updates
            // and Id 0 inserts.
            long id = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_HostBINsUpdate.ToString(), p);
                    // The procedure's scalar becomes the result; Convert.ToInt64 turns null into 0
                    // and throws on DBNull.
                    id = Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_HostBINsInsert.ToString(), p);
                    id = Convert.ToInt64(o);
                }
            }
            return id;
        }

        #region Parameter Warpping Method

        private static DynamicParameters WrapeObjectInsert(HostBINs objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(HostRefID, objectModel.HostRefID);
            p.Add(BIN, objectModel.BIN);
            p.Add(CreateDate, objectModel.CreateDate);
            return p;
        }

        /// <summary>
        /// Sends Id, HostRefID and BIN but not CreateDate, so an update never passes the entity's
        /// CreateDate.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(HostBINs objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(HostRefID, objectModel.HostRefID);
            p.Add(BIN, objectModel.BIN);
            return p;
        }

        #endregion Parameter Warpping Method
    }
}
