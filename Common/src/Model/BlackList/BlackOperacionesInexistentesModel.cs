/*
 * Holds one nonexistent-operations entry for a taxpayer, with fields grouped by suffix into three
 * stages: Presuncion/Presunto, Operacion and Sentencia. Each stage has its own number or office
 * reference and its SAT, DOF and update dates.
 */
using System;

namespace Common.src.Model.BlackList
{
    public class BlackOperacionesInexistentesModel
    {
        public string Situacion { get; set; } = "";
        public string NumeroOficioPresuncion { get; set; } = "";
        /// <summary>
        /// None of the DateTime fields has an initializer, so an unset date reads as
        /// DateTime.MinValue, while every string starts empty.
        /// </summary>
        public DateTime FechaOficionPresuncion { get; set; }
        public DateTime FechaPublicadoSATPresunto { get; set; }
        public DateTime FechaPublicadoDOFPresunto { get; set; }
        public DateTime FechaActualizacionPresunto { get; set; }
        public string NumeroOperacion { get; set; } = "";
        public DateTime FechaOperacion { get; set; }
        public DateTime FechaPublicadoSatOperacion { get; set; }
        public DateTime FechaPublicadoDofOperacion { get; set; }
        public DateTime FechaActualizacionOperacion { get; set; }
        public string SentenciaDesde { get; set; } = "";
        public string NumeroOficioSentencia { get; set; } = "";
        public DateTime FechaOficioSentencia { get; set; }
        public DateTime FechaPublicadoSatSentencia { get; set; }
        public DateTime FechaPublicadoDofSentencia { get; set; }
        public DateTime FechaActualizacionSentencia { get; set; }
        /// <summary>
        /// Links the entry to a taxpayer through the key of the same name in
        /// BlackContribuyentesModel.
        /// </summary>
        public string IdGuidContribuyente { get; set; } = "";
    }
}
