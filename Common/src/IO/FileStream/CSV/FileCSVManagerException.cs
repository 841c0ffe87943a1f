/*
 * Exception subclass with only a parameterless constructor, so it carries the default exception
 * message.
 */
using System;
using System.IO;

namespace Common.src.IO.FileStream.CSV
{
    public class FileCSVManagerException : Exception
    {

        public FileCSVManagerException() {}
        
    }
}
