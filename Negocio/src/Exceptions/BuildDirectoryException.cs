/*
 * Defines BuildDirectoryException, a plain Exception subclass whose constructors forward message
 * and inner exception to the base, adding no fields or behavior.
 */
using System;

namespace Negocio.src.Exceptions
{
    public class BuildDirectoryException : Exception
    {
        public BuildDirectoryException()
            : base()
        { }
        public BuildDirectoryException(String message)
            : base(message)
        { }
        public BuildDirectoryException(String message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
