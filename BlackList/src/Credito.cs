/*
 * Plain data record for one credit entry in a taxpayer's incidents; dates and the amount are kept
 * as strings as deserialized, not parsed.
 */
using System;

namespace BlackList
{
    public class Credito
    {
        public int idCredito { get; set; }
        public Supuesto supuesto { get; set; }
        public String fechaPrimeraPublicacion { get; set; }
        public String monto { get; set; }
        public String fechaRegistroMonto { get; set; }
        public String fechaActualizacion { get; set; }
        public Boolean eliminadoDeListado { get; set; }
        public String idContribuyente { get; set; }
    }
}
