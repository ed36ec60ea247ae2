/*
 * Lists and saves merchant request types through stored procedures. The list read calls the select
 * procedure with @Id bound to null. Saving picks the update or insert procedure by the entity's Id
 * and returns the scalar result as a long, or -1 for a null entity.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SupportTicketMessages;
using System;
using System.Collections.Generic;
using Dapper;
using SOLRANEX.Data;
using Framework.Message;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class MerchantRequestTypesDBHelper
    {
        private static string Id = "@Id";
        private static string RequestName = "@RequestName";

        #region ==============GetAllMerchantRequests=================
        public static List<MerchantRequestType> GetAllMerchantRequestTypes()
        {
            DynamicParameters p = new DynamicParameters();
            // The local Id hides the static field of the same name, so the parameter name is taken
            // through the full class path.
            int? Id = null;
            p.Add(DBHelper.MerchantRequestTypesDBHelper.Id, Id);

            List<MerchantRequestType> items = SOLRANEX.Data.DataAccessDapper.SelectList<MerchantRequestType>(true, Procedures.solranex_MerchantRequestTypesSelect.ToString(), p);
            return items;
        }
        #endregion
        public static long SaveMerchantRequestType(MerchantRequestType entity)
        {
            long result = -1;
            if (entity != null)
            {
                // Any Id above 0 is treated as an existing row; an Id of 0 or below goes to
                // insert.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantRequestTypesUpdate.ToString(), p);
                    // Convert.ToInt64 turns a null scalar into 0, so the caller can tell 0 apart
                    // from the -1 returned for a null entity.
                    result = Convert.ToInt64(result2);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantRequestTypesInsert.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
            }
            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(MerchantRequestType objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(RequestName, objectModel.RequestName);

            return p;
        }
        private static DynamicParameters WrapeObjectInsert(MerchantRequestType objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(RequestName, objectModel.RequestName);

            return p;
        }
    }
}
