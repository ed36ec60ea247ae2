/*
 * Runs stored procedures through Dapper on connections built from the "Cube2" and "Cube2Batch"
 * configuration entries. Each public method gets a new, unopened connection from GetConnection,
 * lets Dapper run the procedure with CommandType.StoredProcedure and the shared timeout, then
 * disposes the connection when its using block ends. Dapper maps the result to the first row, a
 * full list, a single scalar, or an affected-row count that is turned into a bool. The static
 * constructor runs once, before the class is first used, and reads the replication setting to
 * build the db and dbBatch pair. The overloads differ only in parameter types, so the static type
 * of the argument decides which overload C# calls.
 */
using Common.Constants;
using Dapper;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;

namespace SOLRANEX.Data
{
    public class DataAccessDapper
    {

        /// <summary>
        /// Looks up the "Cube2" entry on every access; if that entry is missing, reading
        /// .ConnectionString throws a NullReferenceException.
        /// </summary>
        protected static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Cube2"].ConnectionString; }
        }
        /// <summary>
        /// Same lookup for "Cube2Batch"; in this class it is read only when GetConnection(true)
        /// runs, which happens only in the static constructor when replication is on.
        /// </summary>
        protected static string BatchConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Cube2Batch"].ConnectionString; }
        }
        /// <summary>
        /// Connection objects built by the static constructor; with replication on they are two
        /// separate objects, otherwise both fields point to one connection.
        /// </summary>
        private static IDbConnection db;
        private static IDbConnection dbBatch;
        /// <summary>
        /// Command timeout in seconds, passed to every Dapper call in this class.
        /// </summary>
        private static readonly int? timeout = 300;

        /// <summary>
        /// The factory comes from the entry's providerName, so configuration, not code, decides the
        /// connection type. The connection is returned closed, and Dapper opens and closes it
        /// around each command. Example: isBatch false selects "Cube2", which supplies both the
        /// provider and the connection string.
        /// </summary>
        protected static IDbConnection GetConnection(bool isBatch)
        {
            IDbConnection db;

            string name = isBatch ? "Cube2Batch" : "Cube2";
            db = DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings[name].ProviderName).CreateConnection();

            if (isBatch)
                db.ConnectionString = DataAccessDapper.BatchConnectionString;
            else
                db.ConnectionString = DataAccessDapper.ConnectionString;

            return db;
        }

        /// <summary>
        /// A missing setting or "false" gives one shared connection; "true" in any letter case
        /// gives two. Any other text makes Convert.ToBoolean throw FormatException, which surfaces
        /// as a TypeInitializationException on every later use of this class.
        /// </summary>
        static DataAccessDapper()
        {
            string isReplication = ConfigurationManager.AppSettings[SOLRANEXConstants.IsReplication];
            if (isReplication != null && Convert.ToBoolean(isReplication))
            {
                DataAccessDapper.db = GetConnection(false);
                DataAccessDapper.dbBatch = GetConnection(true);
            }
            else
                DataAccessDapper.db = DataAccessDapper.dbBatch = GetConnection(false);
        }

        public static bool CheckExists(bool isBatch, string spName, DynamicParameters param)
        {
            bool result;
            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // Only checks whether any row came back: one matching row gives true, zero
                    // rows give false, and column values are never examined.
                    result = con.Query(spName, param, commandTimeout: timeout, commandType: CommandType.StoredProcedure).Any();
                    con.Close();
                    return result;
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = con.Query(spName, param, commandTimeout: timeout, commandType: CommandType.StoredProcedure).Any();
                    con.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// A DynamicParameters argument binds here instead of to the object or IDynamicParameters
        /// overloads below, because this is the most specific match; an anonymous object binds to
        /// the object overload.
        /// </summary>
        public static T SelectSingleObject<T>(bool isBatch, string spName, DynamicParameters paramters) where T : new()
        {
            T result = default(T);

            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // Only the first row is mapped and any extra rows are ignored; no rows gives
                    // default(T), which is null for classes and a zeroed value for structs.
                    result = con.QueryFirstOrDefault<T>(spName, paramters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                }

            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = con.QueryFirstOrDefault<T>(spName, paramters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                }
            }
            return result == null ? default(T) : result;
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
            // This empty list is replaced by the query result, so callers get an empty list rather
            // than null when no rows come back.
            List<T> result = new List<T>();

            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // Null parameters call the procedure with no arguments; the rows are read into
                    // a list while the connection is still in scope.
                    result = con.Query<T>(spName, null, commandTimeout: timeout, commandType: CommandType.StoredProcedure).ToList();
                    con.Close();
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = con.Query<T>(spName, null, commandTimeout: timeout, commandType: CommandType.StoredProcedure).ToList();
                    con.Close();
                }
            }
            return result;
        }



        /// <summary>
        /// Select all objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <returns></returns>
        public static List<T> SelectList<T>(bool isBatch, string spName, DynamicParameters paramaters) where T : new()
        {
            List<T> result = new List<T>();

            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    result = con.Query<T>(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure).ToList();
                    con.Close();
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = con.Query<T>(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure).ToList();
                    con.Close();
                }
            }
            return result;
        }


        /// <summary>
        /// Executes procedures which returns None
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static bool ExecuteNoneQuery(bool isBatch, string spName, DynamicParameters paramaters)
        {
            int rowsReturned = 0;
            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // Execute returns the affected-row count that the provider reports for the
                    // whole procedure.
                    rowsReturned = con.Execute(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    rowsReturned = con.Execute(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                }
            }

            // Only a positive count gives true. A procedure that runs but reports zero rows, or -1
            // when row counting is off, gives false, so false does not by itself mean the call
            // failed; errors come back as exceptions.
            if (rowsReturned > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets a single value as object. 
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static object ExecuteScalar(bool isBatch, string spName, DynamicParameters paramaters)
        {
            object result;
            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // Returns the first column of the first row: null when there are no rows,
                    // DBNull.Value when that cell is NULL, so callers must check both before
                    // casting.
                    result = con.ExecuteScalar(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                    return result;
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = con.ExecuteScalar(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Async method to get a single value as object. 
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <param name="paramaters"></param>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<object> ExecuteScalarAsync(bool isBatch, string spName, DynamicParameters paramaters)
        {
            object result;
            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // The await sits inside the using, so the connection stays alive until the
                    // command finishes and is disposed on the continuation.
                    result = await con.ExecuteScalarAsync(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                    return result;
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = await con.ExecuteScalarAsync(spName, paramaters, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Gets a scalar value for the sp returning single output.
        /// </summary>
        /// <param name="isBatch"></param>
        /// <param name="spName"></param>
        /// <returns></returns>
        public static object ExecuteScalar(bool isBatch, string spName)
        {
            object result;
            if (isBatch)
            {
                using (var con = GetConnection(false))
                {
                    // Passes null parameters, for procedures that take no arguments.
                    result = con.ExecuteScalar(spName, null, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                    return result;
                }
            }
            else
            {
                using (var con = GetConnection(false))
                {
                    result = con.ExecuteScalar(spName, null, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                    con.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Forms called with named arguments: the procedure by name, the AMS context (its tables live in the same
        /// database), and reads that do not wait for locks (read uncommitted).
        /// </summary>
        public static T SelectSingleObject<T>(string procedureName, DynamicParameters dynamicParameters) where T : new()
        {
            // The DynamicParameters-typed argument keeps this call on the DynamicParameters
            // overload rather than the object one.
            return SelectSingleObject<T>(false, procedureName, dynamicParameters);
        }

        public static List<T> SelectList<T>(string procedureName, DynamicParameters dynamicParameters) where T : new()
        {
            return SelectList<T>(false, procedureName, dynamicParameters);
        }

        public static object ExecuteScalar(string procedureName, DynamicParameters dynamicParameters)
        {
            return ExecuteScalar(false, procedureName, dynamicParameters);
        }

        /// <summary>
        /// The object's properties become procedure parameters by name; for example, new { Id = 5 }
        /// sends a parameter named Id with value 5. An anonymous object reaches this overload.
        /// </summary>
        public static T SelectSingleObject<T>(bool contextAMS, string proc, object p) where T : new()
        {
            using (var con = GetConnection(false))
            {
                T result = con.QueryFirstOrDefault<T>(proc, p, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
                return result == null ? default(T) : result;
            }
        }

        /// <summary>
        /// The using covers the whole return expression, so the connection is disposed only after
        /// ToList has read every row.
        /// </summary>
        public static List<T> SelectList<T>(bool contextAMS, string proc, object p) where T : new()
        {
            using (var con = GetConnection(false))
                return con.Query<T>(proc, p, commandTimeout: timeout, commandType: CommandType.StoredProcedure).ToList();
        }

        /// <summary>
        /// Same result rules as the other ExecuteScalar forms: null for no rows, DBNull.Value for a
        /// NULL cell.
        /// </summary>
        public static object ExecuteScalar(bool contextAMS, string proc, object p)
        {
            using (var con = GetConnection(false))
                return con.ExecuteScalar(proc, p, commandTimeout: timeout, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Goes through SelectList below, so every row is read into a list before the first one is
        /// taken; an empty result gives default(T).
        /// </summary>
        public static T SelectSingleObject<T>(bool isNoLock, string storeProcedure, SqlMapper.IDynamicParameters parameters) where T : new()
        {
            return SelectList<T>(isNoLock, storeProcedure, parameters).FirstOrDefault();
        }

        /// <summary>
        /// Reached when the argument's static type is SqlMapper.IDynamicParameters, or an
        /// implementation other than DynamicParameters.
        /// </summary>
        public static List<T> SelectList<T>(bool isNoLock, string storeProcedure, SqlMapper.IDynamicParameters parameters) where T : new()
        {
            using (var con = GetConnection(false))
            {
                // BeginTransaction needs an open connection, and Dapper's own automatic open would
                // only happen later, inside Query.
                con.Open();
                // True selects ReadUncommitted, so the read does not wait on other transactions'
                // locks and may see uncommitted rows; false selects ReadCommitted. The transaction
                // is passed to Query so the command runs under that level, and it is disposed
                // without a Commit.
                using (var transaction = con.BeginTransaction(isNoLock ? IsolationLevel.ReadUncommitted : IsolationLevel.ReadCommitted))
                    return con.Query<T>(storeProcedure, parameters, transaction, commandTimeout: timeout, commandType: CommandType.StoredProcedure).ToList();
            }
        }
    }
}
