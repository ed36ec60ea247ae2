/*
 * Loads and saves touch point account records made of an id, a sub-merchant id and a sub-merchant
 * name. GetTouchPointAccount selects one record by @Id. SaveTouchPointAccount chooses update or
 * insert by whether Id is positive, builds parameters with WrapeObjectUpdate or WrapeObjectInsert,
 * and returns the procedure's scalar as a long.
 */
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: TouchPointAccount.
    /// </summary>
    public class TouchPointAccountDBHelper
    {
        //Column Names: 
        private static string Id = "@Id";
        private static string SubMerchantId = "@SubMerchantId";
        private static string SubMerchantName = "@SubMerchantName";
        
        public static TouchPointAccount GetTouchPointAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            TouchPointAccount touchPointAccount = DataAccessDapper.SelectSingleObject<TouchPointAccount>(true, Procedures.solranex_TouchPointAccountSelect.ToString(), p);
            return touchPointAccount;
        }
        public static long SaveTouchPointAccount(TouchPointAccount entity)
        {
            // Stays -1 when entity is null, with no database call made. A null scalar from either
            // procedure converts to 0.
            long result = -1;
            if (entity != null)
            {
                // A positive Id goes to the update procedure, while an Id of 0 or below goes to
                // insert, for example a new account with Id 0.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TouchPointAccountUpdate.ToString(), p);
                    result = Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TouchPointAccountInsert.ToString(), p);
                    result = Convert.ToInt64(o);
                }
            }
            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(TouchPointAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(SubMerchantId, objectModel.SubMerchantId);
            p.Add(SubMerchantName, objectModel.SubMerchantName);

            return p;
        }
        private static DynamicParameters WrapeObjectInsert(TouchPointAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(SubMerchantId, objectModel.SubMerchantId);
            p.Add(SubMerchantName, objectModel.SubMerchantName);

            return p;
        }
    }
}
