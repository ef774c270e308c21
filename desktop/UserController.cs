/*
 * Reads and writes the USERS table with Dapper. Authenticate is static and opens its own SQLite
 * connection, while the instance methods run on the inherited Connection and close it in a finally
 * block after each query. ReadAll and Find by id report failures through error fields on the
 * returned object, Find by username rethrows, and DeleteUserById returns -1. Passwords go through
 * Cipher.Encrypt both when written and when checked.
 */
using Dapper;
using System;
using System.Data.SQLite;
using System.Linq;

namespace GenericApp
{
    public class UserController:ControllerBase
    {
          /// <summary>
          /// Matches the username and the encrypted password in one query, so a wrong password and
          /// an unknown user both give null; if several rows match, the first is returned.
          /// </summary>
          public static User Authenticate(string username, string password)
        {
            using (var Connection = new SQLiteConnection(Helper.GetConnectionString()))
            {
                var param = new DynamicParameters();
                param.Add("@username", username);

                string encryptedPassword = Cipher.Encrypt(password);
                param.Add("@password", encryptedPassword);
                var users = Connection.Query<User>("SELECT * FROM USERS WHERE Username=@username AND Password=@password", param).ToList();

                if (users.Count > 0) return users[0];
                else return null;
            }
        }
        
        public RV<User> ReadAll()
        {
            RV<User> returnValue = new RV<User>();
            var sql = "SELECT * FROM USERS ORDER BY ID DESC";

            // On success EValue gets the whole list, highest ID first; on failure the exception
            // text and the SQL go into the error fields and EValue is not set.
            try
            {
                returnValue.EValue = Connection.Query<User>(sql).ToList();
                return returnValue;
            }
            catch (Exception ex)
            {
                returnValue.Error = true;
                returnValue.ErrorMessage = ex.ToString();
                returnValue.ErrorInfo = sql;
                return returnValue;
            }
            finally
            {
                Connection.Close();
            }
        }
        public RV<User> Find(int  id)
        {
            RV<User> rv = new RV<User>();
            var sql = "SELECT * From Users WHERE Id = @Id";

            try
            {
                // SingleOrDefault leaves Value null when no row has this Id, and throws into the
                // catch if more than one does.
                rv.Value = Connection.Query<User>(sql, new { Id = id }).SingleOrDefault();
                return rv;
            }
            catch (Exception Ex)
            {
                rv.Error = true;
                rv.ErrorInfo = sql;
                rv.ErrorMessage = Ex.ToString();
                return rv;
            }
            finally
            {
                Connection.Close();
            }
        }

        public User Find (string username)
        {
            try
            {
                // Returns null for an unknown username; a duplicated username makes
                // SingleOrDefault throw, and the catch passes that exception on unchanged.
                return Connection.Query<User>("SELECT * From Users WHERE Username = @Username", new { Username = username }).SingleOrDefault();

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Connection.Close();
            }
        }
               
        
        public RV<Int32> Update(User u)
        {
            // Only NameSurname and Username are written, for the row picked by u.ID; Password,
            // Active and DepartmentID keep their stored values.
            return Exec("UPDATE Users SET NameSurname = @NameSurname, Username=@Username  WHERE ID = @ID",u);
        }

        public RV<Int32> UpdatePassword(string ID, string password)
        {
            try
            {
                var param = new DynamicParameters();
                param.Add("@ID", ID);
                param.Add("@Password", Cipher.Encrypt(password));
                RV<Int32> rv = Exec("UPDATE Users SET Password=@Password WHERE ID=@ID", param);
                rv.AddCodePoint();
                return rv;
            }
            catch (Exception ex)
            {
                RV<Int32> rv = new RV<int>();
                rv.Error = true;
                rv.ErrorMessage = ex.ToString();
                return rv;

            }
        }

        public RV<Int32> Insert(User u)
        {
            // Password is not part of this insert; UpdatePassword writes it separately.
            string sql = "INSERT INTO Users (NameSurname, Username, Active) VALUES(?,?,?)";
            var param = new DynamicParameters();
            param.Add("@NameSurname", u.NameSurname);
            param.Add("@Username", u.Username);
            param.Add("@Active", u.Active);

            return Exec(sql, param);
        }

        public Int32 DeleteUserById(string userID)
        {
            try
            {
                string sql = "DELETE FROM Users WHERE ID=@ID";

                var param = new DynamicParameters();
                param.Add("@ID", userID);
                // Returns the number of deleted rows, so 0 when no row has that ID, and the catch
                // turns any exception into -1.
                return Connection.Execute(sql, param);
            }
            catch (Exception )
            {
                return -1;
            }
            finally
            {
                Connection.Close();
            }
        }

    }
}
