using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GenericApp
{
    /// <summary>
    /// A call's result: one value or a list, or the error that stopped it.
    /// </summary>
    public class RV<T>
    {
        public T Value { get; set; }
        public List<T> EValue { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Adds the calling method and line to ErrorInfo, so an error shows where it passed.
        /// </summary>
        public void AddCodePoint([CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            ErrorInfo += " @ " + member + " (" + System.IO.Path.GetFileName(file) + ":" + line + ")";
        }
    }
}
