using System;
using System.Configuration;
using System.IO;
using TFG_señales;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The test database E2rebot_test, made afresh from the shipped schema script.
    /// </summary>
    public static class Database
    {
        public const string ConnectionString = "Host=localhost;Database=E2rebot_test;Username=e2rebot;Password=e2rebot";

        /// <summary>
        /// Points the programs' connection-string setting at the test database and gives it the
        /// tables of the schema script, empty.
        /// </summary>
        public static void Reset()
        {
            var settings = (ApplicationSettingsBase)typeof(bbddDataContext).Assembly.GetType("TFG_señales.Properties.Settings")
                .GetProperty("Default").GetValue(null);
            settings["E2rebotConnectionString"] = "Data Source=localhost;Initial Catalog=E2rebot_test;User ID=e2rebot;Password=e2rebot";
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bbdd.sql");
            Run("DROP SCHEMA IF EXISTS dbo CASCADE;" + File.ReadAllText(script));
        }

        /// <summary>
        /// Runs the statements with the values bound as @p0, @p1, …
        /// </summary>
        public static void Run(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
