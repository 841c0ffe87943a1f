/*
 * Four exception types that each derive directly from System.Exception and add no members of their
 * own. Every constructor passes its arguments straight to the base constructor.
 */
namespace VersionImpresaPDF.Exceptions
{
    public class TipoPDFExceptions : System.Exception
    {
        public TipoPDFExceptions(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The inner exception is kept as InnerException, so the original cause stays available
        /// when this exception wraps it.
        /// </summary>
        public TipoPDFExceptions(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    public class TipoStatusException : System.Exception
    {
        public TipoStatusException(string message)
            : base(message)
        {
        }

        public TipoStatusException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// With no access modifier, this class defaults to internal and can only be used within its own
    /// assembly.
    /// </summary>
    class TipoVersionException : System.Exception
    {
        public TipoVersionException(string message)
            : base(message)
        {
        }

        public TipoVersionException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    public class TipoVersionNominaException : System.Exception
    {
        public TipoVersionNominaException(string message)
            : base(message)
        {
        }

        public TipoVersionNominaException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
