/*
 * Plain Exception subclass with an optional message and no added state.
 */
using System;

namespace Common.src.IO
{
    public class FileManagerException : Exception
    {
        public FileManagerException()
        {

        }

        public FileManagerException(string message) : base(message)
        {

        }
    }
}
