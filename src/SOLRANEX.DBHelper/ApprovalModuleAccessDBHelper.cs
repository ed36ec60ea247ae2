/*
 * Reads, deletes and saves per-user approval module access rows through stored procedures called
 * via DataAccessDapper. Both delete methods share one delete procedure, sending a value for one of
 * @UserId and @Id and null for the other. Saving follows the pattern of the other helpers: a
 * positive Id updates through WrapeObjectUpdate, and any other Id inserts through
 * WrapeObjectInsert. The scalar the procedure returns is converted to long, and -1 marks a null
 * entity.
 */
using System;
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class ApprovalModuleAccessDBHelper
    {
        /// <summary>
        /// Parameter names used by the two wrap methods, each including its "@" prefix.
        /// </summary>
        static string Id = "@Id";
        static string PipelineOperation = "@PipelineOperation";
        static string UserId = "@UserId";
        public static List<ApprovalModuleAccess> GetApprovalModuleAccessByUserId(int userId)
        {
            var p = new DynamicParameters();

            p.Add("@UserId", userId);

            var obj = DataAccessDapper.SelectList<ApprovalModuleAccess>(true, Procedures.solranex_ApprovalModuleAccessSelectByUserId.ToString(), p);

            return obj;
        }

        public static void DeleteApprovalModuleAccessByUserId(int userId)
        {
            // @Id is sent explicitly as null so the procedure always receives both parameters;
            // which rows it removes depends on how it treats the null.
            long? id = null;

            var p = new DynamicParameters();

            p.Add("@UserId", userId);
            p.Add("@Id", id);

            DataAccessDapper.ExecuteNoneQuery(false, Procedures.SOLRANEX_ApprovalModuleAccessDelete.ToString(), p);
        }

        public static void DeleteApprovalModuleAccessById(long id)
        {
            // Mirror of the by-user delete: here @UserId is the null parameter and @Id carries the
            // value.
            int? userId = null;

            var p = new DynamicParameters();

            p.Add("@UserId", userId);
            p.Add("@Id", id);

            DataAccessDapper.ExecuteNoneQuery(false, Procedures.SOLRANEX_ApprovalModuleAccessDelete.ToString(), p);
        }

        public static long SaveApprovalModuleAccess(ApprovalModuleAccess entity)
        {
            // Stays -1 when the entity is null; a null scalar from either procedure converts to 0.
            var result = -1L;

            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var param = WrapeObjectUpdate(entity);
                    var scalarResult = DataAccessDapper.ExecuteScalar(false, Procedures.SOLRANEX_ApprovalModuleAccessUpdate.ToString(), param);
                    result = Convert.ToInt64(scalarResult);
                }
                else
                {
                    var param = WrapeObjectInsert(entity);
                    var scalarResult = DataAccessDapper.ExecuteScalar(false, Procedures.SOLRANEX_ApprovalModuleAccessInsert.ToString(), param);
                    result = Convert.ToInt64(scalarResult);
                }
            }

            return result;
        }

        protected static DynamicParameters WrapeObjectUpdate(ApprovalModuleAccess objectModel)
        {
            DynamicParameters param = new DynamicParameters();
            param.Add(Id, objectModel.Id);
            param.Add(PipelineOperation, objectModel.PipelineOperation);
            param.Add(UserId, objectModel.UserId);
            return param;
        }

        protected static DynamicParameters WrapeObjectInsert(ApprovalModuleAccess objectModel)
        {
            DynamicParameters param = new DynamicParameters();
            param.Add(PipelineOperation, objectModel.PipelineOperation);
            param.Add(UserId, objectModel.UserId);
            return param;
        }
    }
}
