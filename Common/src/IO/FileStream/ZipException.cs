/*
 * Exception subclass that takes an optional message and adds no fields or behavior.
 */
using System;

namespace Common.src.IO.FileStream
{
    public class ZipException : Exception
    {
        public ZipException()
        {

        }

        public ZipException(string message) : base(message)
        {

        }
    }
}
