/*
 * Plain record for one Localizacion incident entry of a taxpayer; dates and the reason are kept as
 * the raw strings from the JSON.
 */
using System;

namespace BlackList
{
    public class Localizacion
    {
        public String fechaEliminadoNoLocalizacion { get; set; }
        public Supuesto supuesto { get; set; }
        public String fechaNoLocalizacion { get; set; }
        public String fechaActualizacion { get; set; }
        public String motivo { get; set; }
        public Boolean eliminadoDeListado { get; set; }
        public String idContribuyente { get; set; }

    }
}
