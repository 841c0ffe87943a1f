/*
 * Holds an RFC and password; Usuario carries one but never serializes it.
 */
using System;
using System.Web;

namespace BelvaRo.src.Impl
{
    public class Credenciales
    {
        public String RFC { get; set; }
        public String Password { get; set; }
    }
}
