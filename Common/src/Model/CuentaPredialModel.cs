/*
 * Holds a property account number; UUID is private because it has no access modifier.
 */
using System;

namespace Common.src.Model
{
    public class CuentaPredialModel
    {
        String UUID { get; set; }

        public string Numero { get; set; }
    }
}
