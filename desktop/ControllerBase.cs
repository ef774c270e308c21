using System;
using System.Data.SQLite;
using Dapper;

namespace GenericApp
{
    public class ControllerBase
    {
        SQLiteConnection connection;

        protected SQLiteConnection Connection => connection ?? (connection = new SQLiteConnection(Helper.GetConnectionString()));

        /// <summary>
        /// Runs a statement; Value is the number of rows it changed. Errors come back in the RV
        /// with the SQL text in ErrorInfo.
        /// </summary>
        protected RV<Int32> Exec(string sql, object param)
        {
            var rv = new RV<Int32>();
            try
            {
                rv.Value = Connection.Execute(sql, param);
            }
            catch (Exception ex)
            {
                rv.Error = true;
                rv.ErrorMessage = ex.ToString();
                rv.ErrorInfo = sql;
            }
            finally
            {
                Connection.Close();
            }
            return rv;
        }
    }
}
