/*
 * Declares three unrelated exception types, EFirmaExteption, CertException and KeyException, each
 * deriving directly from Exception and offering the usual three constructors, which pass their
 * arguments unchanged to the base class.
 */
using System;

namespace Negocio.src.Certificados.EFirma
{
    public class EFirmaExteption : Exception
    {
        public EFirmaExteption()
            : base()
        { }
        public EFirmaExteption(String message)
            : base(message)
        { }
        /// <summary>
        /// Passing innerException keeps the underlying error reachable through InnerException.
        /// </summary>
        public EFirmaExteption(String message, Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// This type does not derive from EFirmaExteption, so a handler that catches EFirmaExteption
    /// will not catch it.
    /// </summary>
    public class CertException : Exception
    {
        public CertException()
           : base()
        { }
        public CertException(String message)
            : base(message)
        { }
        public CertException(String message, Exception innerException)
            : base(message, innerException)
        { }
    }

    public class KeyException : Exception
    {
        public KeyException()
            : base()
        { }
        public KeyException(String message)
            : base(message)
        { }
        public KeyException(String message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
