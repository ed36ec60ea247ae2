using Common.Constants;
using Dapper;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
namespace SOLRANEX.Data
{
    /// <summary>
    /// Static wrapper over the Enterprise Library Database for stored procedure calls. Every method
    /// picks dbBatch when isBatch is true and db otherwise.
    /// </summary>
    public class DataAccess
    {

        static Database db;
        static Database dbBatch;
        static DataAccess()
        {

            DatabaseProviderFactory factory = new DatabaseProviderFactory();

            // Both fields hold the same "Cube2" instance, so isBatch selects the same database
            // until one of them is assigned separately.
            DataAccess.dbBatch = DataAccess.db = factory.Create("Cube2");
        }

        
        /// <summary>
        /// Method is used to Query Database with Procedure name and  Parameters.
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static DataTable ExecuteReader(bool isBatch, string spName, params object[] param)
        {
            // The positional values are matched to the procedure's parameters in declaration
            // order, so callers must pass them in that order. Tables[0] throws if the procedure
            // returns no result set.
            DataTable dt = isBatch ? dbBatch.ExecuteDataSet(spName, param).Tables[0] : db.ExecuteDataSet(spName, param).Tables[0];
            return dt;
        }

        /// <summary>
        /// Method is used to Check if Query result is true or false eg:- Login
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static bool CheckExists(bool isBatch, string spName, params object[] param)
        {
            DataTable dt = isBatch ? dbBatch.ExecuteDataSet(spName, param).Tables[0] : db.ExecuteDataSet(spName, param).Tables[0];
            // Only the row count is checked, so any returned row counts as true whatever its
            // values.
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Method is used to Fill Data into Object.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramters"></param>
        /// <returns></returns>
        public static T SelectSingleObject<T>(bool isBatch, string spName, params object[] paramters)
         where T : new()
        {

            // Columns are mapped to T's properties by name through the default accessor mapping.
            IEnumerable<T> obj = isBatch ? dbBatch.ExecuteSprocAccessor<T>(spName, paramters) : db.ExecuteSprocAccessor<T>(spName, paramters);
            if (obj.Count() > 0)
            {
                return obj.First();
            }
            else
            {
                // When no row comes back, callers get default(T), which is null for reference
                // types.
                return default(T);
            }
        }

        /// <summary>
        /// Method is used to Fill Data into Object
        /// </summary>
        /// <typeparam name="T">Object Type</typeparam>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="byteArryMapper"></param>
        /// <param name="paramters"></param>
        /// <returns></returns>
        public static T SelectSingleObject<T>(bool isBatch, string spName, IRowMapper<T> byteArryMapper, object[] paramters) where T : new()
        {
            // Same as the overload above, except rows are built by the supplied mapper instead of
            // by matching property names.
            IEnumerable<T> obj = isBatch ? dbBatch.ExecuteSprocAccessor<T>(spName, byteArryMapper, paramters) : db.ExecuteSprocAccessor<T>(spName, byteArryMapper, paramters);
            if (obj.Count() > 0)
            {
                return obj.First();
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Select all objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <returns></returns>
        public static List<T> SelectList<T>(bool isBatch, string spName) where T : new()
        {
            IEnumerable<T> ienmrbl = isBatch ? dbBatch.ExecuteSprocAccessor<T>(spName) : db.ExecuteSprocAccessor<T>(spName);
            if (ienmrbl != null)
            {
                // ToList runs the accessor, so the procedure executes here and a database error is
                // thrown from this call.
                List<T> list = ienmrbl.ToList();
                return list;
            }
            else
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// Select all objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <returns></returns>
        public static List<T> SelectList<T>(bool isBatch, string spName, params object[] paramaters) where T : new()
        {
            IEnumerable<T> ienmrbl = isBatch ? dbBatch.ExecuteSprocAccessor<T>(spName, paramaters) : db.ExecuteSprocAccessor<T>(spName, paramaters);
            if (ienmrbl != null)
            {
                List<T> list = ienmrbl.ToList();
                return list;
            }
            else
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// Select all objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <returns></returns>
        public static List<T> SelectList<T>(bool isBatch, string spName, IRowMapper<T> rowMapper, object[] paramaters) where T : new()
        {
            IEnumerable<T> ienmrbl = isBatch ? dbBatch.ExecuteSprocAccessor<T>(spName, rowMapper, paramaters) : db.ExecuteSprocAccessor<T>(spName, rowMapper, paramaters);
            // With no rows the result is an empty list, not null.
            if (ienmrbl != null)
            {
                List<T> list = ienmrbl.ToList();
                return list;
            }
            else {
                return new List<T>();
            }
        }

        /// <summary>
        /// Executes procedures which returns None
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static bool ExecuteNoneQuery(bool isBatch, string spName, params object[] paramaters)
        {
            int rowsReturned = isBatch ? dbBatch.ExecuteNonQuery(spName, paramaters) : db.ExecuteNonQuery(spName, paramaters);
            // ExecuteNonQuery returns the affected row count. A procedure that runs SET NOCOUNT ON
            // reports -1, so this returns false even when the call succeeded.
            if (rowsReturned > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Executes procedures which returns None
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static bool ExecuteNoneQuery(bool isBatch, string spName, Dictionary<string, object> paramaters)
        {
            DbCommand cmd = isBatch ? dbBatch.GetStoredProcCommand(spName) : db.GetStoredProcCommand(spName);
            foreach (var item in paramaters)
            {
                // Keys are used as parameter names exactly as given, so they must match the
                // procedure's parameter names. Each parameter keeps the default Input direction.
                DbParameter dbParameter = cmd.CreateParameter();
                dbParameter.ParameterName = item.Key;
                // A null value is stored as is here, not replaced with DBNull.Value.
                dbParameter.Value = item.Value;
                cmd.Parameters.Add(dbParameter);
            }
            if (db.ExecuteNonQuery(cmd) > 0)
                return true;
            else
                return false;
            
        }

        /// <summary>
        /// Gets a scalar value for the sp returning single output.
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static object ExecuteScalar(bool isBatch, string spName, params object[] paramaters)
        {
            // Returns the first column of the first row: null when there are no rows, DBNull when
            // that value is NULL.
            return isBatch ? dbBatch.ExecuteScalar(spName, paramaters) : db.ExecuteScalar(spName, paramaters);
        }

        /// <summary>
        /// Gets a scalar value for the sp returning single output.
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static object ExecuteScalar(bool isBatch, string spName, Dictionary<string, object> paramaters)
        {
            DbCommand cmd = isBatch ? dbBatch.GetStoredProcCommand(spName) : db.GetStoredProcCommand(spName);
            foreach (var item in paramaters)
            {
                DbParameter dbParameter = cmd.CreateParameter();
                dbParameter.ParameterName = item.Key;
                dbParameter.Value = item.Value;
                cmd.Parameters.Add(dbParameter);
            }
            return db.ExecuteScalar(cmd);
        }

    }
}
