/*
 * Signs in as the admin account, and checks that a wrong password gives null. It then adds a user,
 * finds it by user name and then by ID, and sets its password. Signing in with that password must
 * give back the user's name.
 */
using System;
using System.IO;
using Xunit;

namespace GenericApp.Tests
{
    /// <summary>
    /// Desktop: login and UserController's calls on the program's database, made from schema.sql.
    /// </summary>
    public class DesktopTests
    {
        [Fact]
        public void SignsInAddsAUserAndSetsItsPassword()
        {
            // Deleting the database file makes the program build it again. File.Delete does not
            // throw when the file is absent.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "GenericApp.db"));
            Assert.Equal("Administrator", UserController.Authenticate("admin", "admin").NameSurname);
            Assert.Null(UserController.Authenticate("admin", "bad"));

            var users = new UserController();
            var insert = users.Insert(new User { NameSurname = "Ana Ruiz", Username = "ana", Active = true });
            Assert.False(insert.Error, insert.ErrorMessage);
            var ana = users.Find("ana");
            Assert.Equal("Ana Ruiz", users.Find(ana.ID).Value.NameSurname);
            // UpdatePassword takes the user's ID as a string, not as the number that Find returns.
            Assert.False(users.UpdatePassword(ana.ID.ToString(), "clave").Error);
            Assert.Equal("Ana Ruiz", UserController.Authenticate("ana", "clave").NameSurname);
        }
    }
}
