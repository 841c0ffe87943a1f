/*
 * Holds one location entry for a taxpayer, with its reason, the dates involved and
 * IdGuidContribuyente linking it back to the parent record.
 */
using System;

namespace Common.src.Model.BlackList
{
    public class BlackLocalizacionesModel
    {
        public string Supuesto { get; set; } = "";
        public string Motivo { get; set; } = "";
        public DateTime FechaNoLocalizacion { get; set; }
        public DateTime FechaEliminadooNoLocalizacion { get; set; }
        public DateTime FechaActualizacion { get; set; }
        public string IdGuidContribuyente { get; set; } = "";
    }
}
