using System;
using System.Collections.Generic;
using System.Configuration;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Dapper;
using MySqlConnector;

namespace SOLRANEX.Tests
{
    /// <summary>
    /// Direct access to the test database, for rows that no job makes and for checking what a job wrote.
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>
        /// Each call opens a new connection from the "Cube2" connection string, and the caller must
        /// dispose it.
        /// </summary>
        public static MySqlConnection Open()
        {
            var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Cube2"].ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Returns the number of affected rows. Each call uses its own connection, so no two calls
        /// share a transaction.
        /// </summary>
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
            // The Guid is both the user name and the stored session id, so each call makes a
            // distinct user whose stored session matches request.SessionId. LAST_INSERT_ID() runs
            // in the same command on the same connection, so it returns this user's id.
            request.CurrentUserId = Scalar<int>("INSERT INTO UserProfiles (UserName, FullName, BankId, Status, IsOnline, CurrentSessionId, UserType) VALUES (@sessionId, 'Test user', @bankId, 1, 1, @sessionId, 'BankAdmin'); SELECT LAST_INSERT_ID();", new { sessionId, bankId });
            request.SessionId = sessionId;
            return request;
        }

        /// <summary>Sets a system configuration parameter and makes the configuration read it.</summary>
        public static void SetSystemParameter(string key, string value)
        {
            // Only the system-wide row (BankId IS NULL) changes, and a key without such a row
            // updates nothing without error. The reload must follow the update, or the
            // configuration keeps the old value.
            Execute("UPDATE ConfParameters SET ParamValue = @value WHERE ParamKey = @key AND BankId IS NULL", new { key, value });
            Framework.Manager.SysConfigurationManager.ReloadAllConfParameters();
        }

        /// <summary>A name no other test uses: the prefix and part of a new Guid.</summary>
        public static string Unique(string prefix)
        {
            // Ten hex characters of the Guid are kept, e.g. Unique("Bank ") gives "Bank " followed
            // by 10 characters.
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
            // RAND() lies in [0, 1), so TerminalId lies between 10000000 and 99999999 and always
            // has eight digits. Two calls can still draw the same value.
            return Scalar<int>("INSERT INTO Terminals (TerminalId, Name, BankId, Status) VALUES (FLOOR(RAND() * 90000000) + 10000000, 'Test terminal', @bankId, 1); SELECT LAST_INSERT_ID();", new { bankId });
        }

        /// <summary>
        /// A POS terminal of a merchant (no job makes terminals): active, on configuration profile 1, the merchant's
        /// primary terminal; returns its NodeId and TerminalId.
        /// </summary>
        public static (int NodeId, decimal TerminalId) NewPosTerminal(int merchantRefId)
        {
            // The terminal always belongs to bank 1.
            int nodeId = NewTerminal(1);
            Execute("UPDATE Terminals SET TerminalTypeId = 102, ConfigurationProfile_Id = 1, IsCard = 1 WHERE NodeId = @nodeId; " +
                "INSERT INTO TerminalMerchants (MerchantRefId, NodeId, IsPrimary) VALUES (@merchantRefId, @nodeId, 1)", new { nodeId, merchantRefId });
            // TerminalId is read back because the database drew it at random.
            return (nodeId, Scalar<decimal>("SELECT TerminalId FROM Terminals WHERE NodeId = @nodeId", new { nodeId }));
        }

        /// <summary>A logged-in bank user who may approve merchant requests.</summary>
        public static T AsMerchantApprover<T>(T request) where T : Framework.Definitions.Transform.TransformRequestBase
        {
            WithSession(request, 1);
            Execute("INSERT INTO ApprovalModuleAccesses (PipelineOperation, UserId) VALUES (@operation, @userId)",
                new { operation = (int)PipelineOperations.Merchant, userId = request.CurrentUserId });
            return request;
        }

        /// <summary>A merchant id no other merchant has, most likely.</summary>
        public static decimal NewMerchantId()
        {
            // Next(99999999) gives 0 to 99999998, so the id lies between 100000000 and 199999998.
            // It is not checked against existing merchants.
            return 100000000 + new Random().Next(99999999);
        }

        /// <summary>A new pay-link merchant of the first bank, with a Meeza Digital wallet when a mobile number is given.</summary>
        public static SaveMerchantReq NewMerchant(string walletMobile = null)
        {
            var request = new SaveMerchantReq
            {
                Merchant = new Merchant
                {
                    MerchantId = NewMerchantId(),
                    MerchantName = Unique("Merchant "),
                    BankId = 1,
                    CategoryCodeId = 5411,
                    CountryId = 818,
                    StateId = 1,
                    Address1 = "1 Nile Street",
                    ContactPersonPhone = "01000000002",
                    IsPayLink = true,
                    IsTahweel = walletMobile != null,
                    IsTerminalsActive = true
                },
                MerchantUserName = Unique("merchant"),
                MerchantUserFullName = "Merchant user",
                MerchantSettlementData = new MerchantSettlement { SettCurrency = "818", SettDuration = 1, SettlementAccountType = (int)SettlementAccountType.IBAN },
                MerchantTransactionLimit = new TransactionLimit { MinTxnAmount = 1, MaxTxnLimit = 10000, DailyLimitAmount = 50000, MonthlyLimitAmount = 500000, MaxTxnCountDay = 100 },
                MerchantMDRListData = new List<MerchantMDR> { new MerchantMDR { MDRType = (int)MDRTypes.PercentageMDR, MDRValue = 1.5m, TerminalTypeId = (int)TerminalTypes.Web } },
                MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>()
            };
            // A wallet account is only added when a mobile number is given, in step with
            // IsTahweel.
            if (walletMobile != null)
                request.MerchantWalletAccount = new WalletAccount { MobileNumber = walletMobile, IdentificationType = 1, IdentificationNumber = "29001011234567", NationalId = "29001011234567", IsParent = true };
            return request;
        }

        /// <summary>A mobile number no other wallet has, most likely.</summary>
        public static string NewMobile()
        {
            // The 8-digit draw gives an 11-digit number, e.g. "010" + 12345678 = "01012345678".
            return "010" + new Random().Next(10000000, 99999999);
        }
    }
}
