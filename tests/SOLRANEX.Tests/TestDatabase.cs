using System.Configuration;
using Dapper;
using MySqlConnector;

namespace SOLRANEX.Tests
{
    /// <summary>
    /// Direct access to the test database, for rows that no job makes and for checking what a job wrote.
    /// </summary>
    public static class TestDatabase
    {
        public static MySqlConnection Open()
        {
            var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Cube2"].ConnectionString);
            connection.Open();
            return connection;
        }

        public static int Execute(string sql, object parameters = null)
        {
            using (var connection = Open())
                return connection.Execute(sql, parameters);
        }

        public static T Scalar<T>(string sql, object parameters = null)
        {
            using (var connection = Open())
                return connection.ExecuteScalar<T>(sql, parameters);
        }

        /// <summary>Inserts a terminal and returns its NodeId.</summary>
        public static int NewTerminal(long? bankId = null)
        {
            return Scalar<int>("INSERT INTO Terminals (TerminalId, Name, BankId, Status) VALUES (FLOOR(RAND() * 90000000) + 10000000, 'Test terminal', @bankId, 1); SELECT LAST_INSERT_ID();", new { bankId });
        }
    }
}
