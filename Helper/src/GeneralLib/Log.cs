using System;
using System.IO;
using CommonLibrary;

namespace GeneralLib
{
    public static class Log
    {
        /// <summary>Adds the error, with where it came from, to the error log of the data folder.</summary>
        public static void LogError(Exception ex, string source)
        {
            File.AppendAllText(Path.Combine(CommonVariables.DataFolder, "Error.log"), string.Format("{0:u} {1}: {2}{3}", DateTime.Now, source, ex, Environment.NewLine));
        }
    }
}
