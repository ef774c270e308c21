using System.Data;
using System.Data.SQLite;

namespace GenericApp
{
    /// <summary>
    /// Base of the table classes: Con is their connection to the program's database. Dapper opens
    /// it for each call, and the callers close it afterwards. Not public, so it is no column.
    /// </summary>
    public class Connection
    {
        IDbConnection con;

        protected IDbConnection Con => con ?? (con = new SQLiteConnection(Helper.GetConnectionString()));
    }
}
