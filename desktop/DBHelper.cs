using System.Data;
using System.Data.SQLite;

namespace GenericApp
{
    public static class DBHelper
    {
        /// <summary>
        /// Runs the query and returns its rows.
        /// </summary>
        public static DataTable GetTable(string sql)
        {
            var table = new DataTable();
            using (var adapter = new SQLiteDataAdapter(sql, Helper.GetConnectionString()))
                adapter.Fill(table);
            return table;
        }
    }
}
