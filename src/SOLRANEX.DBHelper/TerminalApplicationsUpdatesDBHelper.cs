/*
 * Writes terminal application update records through stored procedures.
 * SaveTerminalApplicationsUpdate chooses the update or insert procedure by whether the entity
 * already has a positive Id. It builds Dapper parameters with the matching private wrapper and
 * returns the scalar the procedure yields as a long. The static fields hold the parameter names
 * that both wrappers share.
 */
using System;
using Dapper;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class TerminalApplicationsUpdatesDBHelper
    {

        /// <summary>
        /// These parameter names keep the @ prefix and are shared by both wrappers, so renaming one
        /// changes what the stored procedures receive.
        /// </summary>
        static string Id = "@Id";
        static string NodeId = "@NodeId";
        static string ApplicationVersionId = "@ApplicationVersionId";
        static string UpdateDate = "@UpdateDate";
        static string IsExecuted = "@IsExecuted";


        public static long SaveTerminalApplicationsUpdate(TerminalApplicationsUpdate entity)
        {
            // Stays -1 when entity is null, so callers get -1 instead of an exception for a
            // missing entity.
            long id = -1;
            if (entity != null)
            {
                // A positive Id means an existing row and goes to update, while an Id of 0 or less
                // goes to insert.
                if (entity.Id > 0)
                {
                    var wrapper = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalApplicationsUpdatesUpdate.ToString(), wrapper);

                    // Convert.ToInt64 turns the returned scalar into a long, so an int 42 becomes
                    // 42L. A null scalar gives 0, and DBNull throws InvalidCastException.
                    id = Convert.ToInt64(result);
                }
                else
                {
                    var wrapper = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalApplicationsUpdatesInsert.ToString(), wrapper);
                    id = Convert.ToInt64(result);
                }

            }
            return id;
        }
        private static DynamicParameters WrapeObjectUpdate(TerminalApplicationsUpdate objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(NodeId, objectModel.NodeId);

            parameters.Add(ApplicationVersionId, objectModel.ApplicationVersionId);
            parameters.Add(UpdateDate, objectModel.UpdateDate);
            parameters.Add(IsExecuted, objectModel.IsExecuted);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalApplicationsUpdate objectModel)
        {

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(NodeId, objectModel.NodeId);
            parameters.Add(ApplicationVersionId, objectModel.ApplicationVersionId);
            parameters.Add(UpdateDate, objectModel.UpdateDate);
            parameters.Add(IsExecuted, objectModel.IsExecuted);
            return parameters;
        }

    }
}
