/*
 * Holds one USERS row, which Dapper fills by matching column names to these properties; Password
 * holds the Cipher.Encrypt output that login compares against.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using System;

namespace GenericApp
{
    public class User
    {
        public Int32 ID { get; set; }
        public Int32 DepartmentID { get; set; }
        public String Username { get; set; }
        public String NameSurname { get; set; }
        public String Password { get; set; }
        public String EMail { get; set; }
        public Boolean Active { get; set; }
        public String Roles { get; set; }
    }
}
