// Stand-in for: the SQL Server database of the ASP.NET application services (aspnet_regsql) behind
// the membership, role and profile providers. Opens the SQLite user store named by a connection
// string and creates its tables from the schema that ships with the class library.
using System.Configuration;
using System.IO;
using Authentication.Data.Entities;
using Mono.Data.Sqlite;

namespace Stubs.Servers.UserStore
{
    internal static class UserStoreDatabase
    {
        private static readonly string Schema = ReadSchema();

        public static SqliteConnection Open(string connectionStringName)
        {
            var connection = new SqliteConnection(ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString);
            connection.Open();
            Execute(connection, Schema);
            return connection;
        }

        /// <summary>
        /// Runs the statement with its arguments bound as @p0, @p1, ...; returns the rows changed.
        /// </summary>
        public static int Execute(SqliteConnection connection, string sql, params object[] args)
        {
            using (var command = Command(connection, sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        public static object Scalar(SqliteConnection connection, string sql, params object[] args)
        {
            using (var command = Command(connection, sql, args))
            {
                return command.ExecuteScalar();
            }
        }

        public static SqliteCommand Command(SqliteConnection connection, string sql, params object[] args)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < args.Length; i++)
            {
                command.Parameters.Add(new SqliteParameter("@p" + i, args[i]));
            }
            return command;
        }

        private static string ReadSchema()
        {
            using (var reader = new StreamReader(typeof(AuthenticationEntities).Assembly.GetManifestResourceStream("AuthenticationSchema.sql")))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
