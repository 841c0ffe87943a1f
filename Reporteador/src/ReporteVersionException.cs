/*
 * An Exception subtype that only forwards its message to the base class.
 */
using System;

namespace Reporteador.src
{
    public class ReporteVersiónException : Exception
    {
        public ReporteVersiónException(string message)
            : base(message)
        {
        }
    }
}
