// Stands in for Enterprise Library Data's Database: runs stored procedures through an ADO.NET provider, with
// positional parameter values matched to the parameters that the provider's command builder derives.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        public Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            // An empty or null procedure name passes unchecked here, while the library's
            // GetStoredProcCommand throws an ArgumentException for it.
            var command = dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName;
            return command;
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            return Execute(storedProcedureName, parameterValues, command =>
            {
                var adapter = dbProviderFactory.CreateDataAdapter();
                adapter.SelectCommand = command;
                var dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            });
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            return Execute(storedProcedureName, parameterValues, command => command.ExecuteNonQuery());
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return Execute(command, c => c.ExecuteNonQuery());
        }

        public object ExecuteScalar(string storedProcedureName, params object[] parameterValues)
        {
            return Execute(storedProcedureName, parameterValues, command => command.ExecuteScalar());
        }

        public object ExecuteScalar(DbCommand command)
        {
            return Execute(command, c => c.ExecuteScalar());
        }

        public IEnumerable<TResult> ExecuteSprocAccessor<TResult>(string procedureName, params object[] parameterValues) where TResult : new()
        {
            return ExecuteSprocAccessor(procedureName, new PropertyRowMapper<TResult>(), parameterValues);
        }

        public IEnumerable<TResult> ExecuteSprocAccessor<TResult>(string procedureName, IRowMapper<TResult> rowMapper, params object[] parameterValues) where TResult : new()
        {
            // The procedure runs and every row is read into a list before this returns, while the
            // library's accessor defers the call until the result is enumerated, so here errors
            // surface at once.
            return Execute(procedureName, parameterValues, command =>
            {
                var rows = new List<TResult>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(rowMapper.MapRow(reader));
                }
                return rows;
            });
        }

        private DbConnection OpenConnection()
        {
            var connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        private T Execute<T>(DbCommand command, Func<DbCommand, T> run)
        {
            using (var connection = OpenConnection())
            {
                command.Connection = connection;
                try
                {
                    return run(command);
                }
                finally
                {
                    command.Connection = null;
                }
            }
        }

        private T Execute<T>(string storedProcedureName, object[] parameterValues, Func<DbCommand, T> run)
        {
            using (var connection = OpenConnection())
            using (var command = GetStoredProcCommand(storedProcedureName))
            {
                command.Connection = connection;
                if (parameterValues != null && parameterValues.Length > 0)
                    AssignParameters(command, parameterValues);
                return run(command);
            }
        }

        /// <summary>
        /// Derives the procedure's parameters through the provider's command builder (its static
        /// DeriveParameters, as SqlCommandBuilder and MySqlCommandBuilder have) and gives them the values in order.
        /// </summary>
        private void AssignParameters(DbCommand command, object[] parameterValues)
        {
            // Parameters are derived afresh, with a round trip to the server, on every call, while
            // the library caches the derived parameters per connection string and procedure.
            var builderType = dbProviderFactory.CreateCommandBuilder()?.GetType();
            var deriveParameters = builderType?.GetMethod("DeriveParameters", BindingFlags.Public | BindingFlags.Static, null, new[] { command.GetType() }, null);
            if (deriveParameters == null)
                throw new NotSupportedException("The ADO.NET provider " + dbProviderFactory.GetType().FullName + " cannot derive the parameters of a stored procedure.");
            try
            {
                deriveParameters.Invoke(null, new object[] { command });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }

            var parameters = command.Parameters.Cast<DbParameter>().Where(p => p.Direction != ParameterDirection.ReturnValue).ToList();
            if (parameters.Count != parameterValues.Length)
                throw new InvalidOperationException("The number of parameters does not match number of values for stored procedure " + command.CommandText + ".");
            for (var i = 0; i < parameters.Count; i++)
                parameters[i].Value = parameterValues[i] ?? DBNull.Value;
        }
    }
}
