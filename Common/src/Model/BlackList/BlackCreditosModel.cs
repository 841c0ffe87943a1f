/*
 * Holds one credit entry for a taxpayer, tied back by IdGuidContribuyente; the amount's
 * registration date is kept as text, unlike the DateTime fields.
 */
using System;

namespace Common.src.Model.BlackList
{
    public class BlackCreditosModel
    {
        public string Supuesto { get; set; } = "";
        public DateTime FechaPrimeraPublicacion { get; set; }
        public double Monto { get; set; }
        public string FechaRegistroMonto { get; set; } = "";
        public DateTime FechaActualizacion { get; set; }
        public string IdGuidContribuyente { get; set; } = "";
    }
}
