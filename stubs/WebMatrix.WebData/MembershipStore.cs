// Stands in for the data access of WebMatrix.WebData: the membership rows of a user (table webpages_Membership)
// next to the user table (UserProfiles: UserId, UserName), through the connection string "Cube2" of the configuration
// and the ADO.NET provider that it names.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace WebMatrix.WebData
{
    internal static class MembershipStore
    {
        /// <summary>
        /// Fixed here; the library takes the connection string name from
        /// WebSecurity.InitializeDatabaseConnection.
        /// </summary>
        private const string ConnectionStringName = "Cube2";

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            {
                object result = command.ExecuteScalar();
                return result == DBNull.Value ? null : result;
            }
        }

        public static int Execute(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        public static int GetUserId(string userName)
        {
            // Rows with IsDeleted set count as no user here, a column the library's user lookup
            // does not read.
            object id = Scalar("SELECT UserId FROM UserProfiles WHERE UserName = @p0 AND IsDeleted = 0", userName);
            return id == null ? -1 : Convert.ToInt32(id);
        }

        private static DbConnection Open()
        {
            var settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            var connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            connection.Open();
            return connection;
        }

        private static DbCommand Command(DbConnection connection, string sql, object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
