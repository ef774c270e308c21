namespace GenericApp.Code
{
    /// <summary>
    /// Gives the full path of a file in the folder where the platform keeps the app's data.
    /// </summary>
    public interface IDbPathHelper
    {
        string GetLocalFilePath(string filename);
    }
}
