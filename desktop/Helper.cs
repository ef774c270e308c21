using System;
using System.Data.SQLite;
using System.IO;

namespace GenericApp
{
    public static class Helper
    {
        /// <summary>
        /// The database file beside the program. When it is new, it is created with schema.sql,
        /// which also holds the first user.
        /// </summary>
        public static string GetConnectionString()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GenericApp.db");
            var connectionString = "Data Source=" + path + ";Version=3;";
            if (!File.Exists(path))
            {
                SQLiteConnection.CreateFile(path);
                using (var connection = new SQLiteConnection(connectionString))
                using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            return connectionString;
        }
    }
}
