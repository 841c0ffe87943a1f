using System;

namespace Reporteador.src
{
    /// <summary>
    /// Exception personalizada para errores relacionados con la creación de WorkBooks
    /// </summary>
    public class WorkBookException : Exception
    {
        /// <summary>
        /// Constructor por defecto
        /// </summary>
        public WorkBookException() : base()
        {
        }

        /// <summary>
        /// Constructor que acepta un mensaje
        /// </summary>
        /// <param name="message">Mensaje de error</param>
        public WorkBookException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor que acepta un mensaje y una excepción interna
        /// </summary>
        /// <param name="message">Mensaje de error</param>
        /// <param name="inner">Excepción interna</param>
        public WorkBookException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
