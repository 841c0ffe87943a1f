/*
 * Plain data holder for one taxpayer returned by a lookup: identifying fields, nullable type and
 * update date, and its incidents.
 */
using System;
using Common.src.Enum;

namespace BlackList
{
    public class Contribuyente
    {
        public String idContribuyente { get; set; }
        public String rfc { get; set; }
        public String razonSocial { get; set; }
        public TipoPersona? tipoPersona { get; set; }
        public Incidencias incidencias { get; set; }
        public DateTime? fechaActualizacion { get; set; }
    }
}
