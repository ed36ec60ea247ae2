// Stands in for the provider services of an EF6 MySQL provider (MySql.Data.EntityFramework's MySqlProviderServices):
// the provider manifest, and MariaDB SQL for the command trees that Entity Framework hands over.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using MySqlConnector;

namespace EntityFramework.MariaDb
{
    public class MariaDbProviderServices : DbProviderServices
    {
        public static MariaDbProviderServices Instance { get; } = new MariaDbProviderServices();

        private static readonly MariaDbProviderManifest Manifest = new MariaDbProviderManifest();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "MariaDB";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Manifest;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new MySqlCommand();
            command.CommandText = new MariaDbSqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }
    }
}
