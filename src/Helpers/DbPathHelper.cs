using System;
using System.IO;
using Xamarin.Forms;
using GenericApp.Code;
using GenericApp.Helpers;

[assembly: Dependency(typeof(DbPathHelper))]
namespace GenericApp.Helpers
{
    /// <summary>
    /// Keeps the database file in the user's local application-data folder.
    /// </summary>
    public class DbPathHelper : IDbPathHelper
    {
        public string GetLocalFilePath(string filename)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Path.Combine(folder, filename);
        }
    }
}
