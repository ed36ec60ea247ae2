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

        /// <summary>A portal user who is logged in: returns a request base carrying the user's session.</summary>
        public static T WithSession<T>(T request, long? bankId = null) where T : Framework.Definitions.Transform.TransformRequestBase
        {
            var sessionId = System.Guid.NewGuid().ToString();
            request.CurrentUserId = Scalar<int>("INSERT INTO UserProfiles (UserName, FullName, BankId, Status, IsOnline, CurrentSessionId, UserType) VALUES (@sessionId, 'Test user', @bankId, 1, 1, @sessionId, 'BankAdmin'); SELECT LAST_INSERT_ID();", new { sessionId, bankId });
            request.SessionId = sessionId;
            return request;
        }

        /// <summary>Sets a system configuration parameter and makes the configuration read it.</summary>
        public static void SetSystemParameter(string key, string value)
        {
            Execute("UPDATE ConfParameters SET ParamValue = @value WHERE ParamKey = @key AND BankId IS NULL", new { key, value });
            Framework.Manager.SysConfigurationManager.ReloadAllConfParameters();
        }

        /// <summary>A name no other test uses: the prefix and part of a new Guid.</summary>
        public static string Unique(string prefix)
        {
            return prefix + System.Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Inserts an active bank (no job makes banks) and returns its id.</summary>
        public static long NewBank(string name = null)
        {
            name = name ?? Unique("Bank ");
            return Scalar<long>("INSERT INTO Banks (Code, Name, IsActive, InsertionDate) VALUES ('TST', @name, 1, NOW(3)); SELECT LAST_INSERT_ID();", new { name });
        }

        /// <summary>Inserts a terminal and returns its NodeId.</summary>
        public static int NewTerminal(long? bankId = null)
        {
            return Scalar<int>("INSERT INTO Terminals (TerminalId, Name, BankId, Status) VALUES (FLOOR(RAND() * 90000000) + 10000000, 'Test terminal', @bankId, 1); SELECT LAST_INSERT_ID();", new { bankId });
        }
    }
}
