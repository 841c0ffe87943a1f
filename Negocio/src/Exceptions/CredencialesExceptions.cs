/*
 * Parameterless exception type carrying no message, inner exception or extra data.
 */
using System;

namespace Negocio.src.Exceptions
{
    public class CredencialesExceptions : Exception
    {
        public CredencialesExceptions()
        {
        }
    }
}
