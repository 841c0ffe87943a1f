/*
 * Declares an exception type with no members of its own; each constructor passes its arguments
 * straight to the base Exception.
 */
using System;

namespace Reporteador.src.Impl
{
    public class ReporteadorExcepcion : Exception
    {
        public ReporteadorExcepcion()
        {
        }

        public ReporteadorExcepcion(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception becomes InnerException, so the original failure stays visible to
        /// callers.
        /// </summary>
        public ReporteadorExcepcion(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
