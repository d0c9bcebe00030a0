/*
 * Defines a logger interface and a file logger that appends each exception's text to one log file,
 * with a static lock serialising writes from concurrent requests in this process.
 */
using System;
using System.IO;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Core
{
    public interface ILogger
    {
        void LogException(Exception exception);
    }

    /// <summary>
    /// Appends each exception, with the time in UTC, to ~/App_Data/errors.log.
    /// </summary>
    public class FileLogger : ILogger
    {
        static readonly object SyncRoot = new object();

        public void LogException(Exception exception)
        {
            string path = DataStore.MapPath("~/App_Data/errors.log");
            lock (SyncRoot)
            {
                // Creates the folder when it is missing, so the first write does not fail.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, DateTime.UtcNow.ToString("u") + " " + exception + Environment.NewLine);
            }
        }
    }
}
