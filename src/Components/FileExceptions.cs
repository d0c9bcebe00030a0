using System;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// A file that is to be written exists already.
    /// </summary>
    public class FileExistsException : Exception
    {
        public FileExistsException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A file's type is not allowed.
    /// </summary>
    public class FileTypeException : Exception
    {
        public FileTypeException(string message) : base(message)
        {
        }
    }
}
