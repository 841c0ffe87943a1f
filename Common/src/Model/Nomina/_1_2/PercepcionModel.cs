/*
 * Holds one payroll perception line: type, key, concept, and taxed and exempt amounts, with
 * optional share-title and overtime detail, plus GUIDs for itself and its parent group.
 */
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_2
{
    public class PercepcionModel
    {
        public string UUID { get; set; }
        public string TipoPercepcion { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        /// <summary>
        /// Both amount pairs are nullable, so a missing amount stays null rather than 0.
        /// </summary>
        public double? ImporteGravado { get; set; }
        public double? ImporteExento { get; set; }

        public double? ImporteGravadoNull { get; set; }
        public double? ImporteExentoNull { get; set; }

        public string IdGuidPercepcion { get; set; }
        public string IdGuidPercepciones { get; set; }

        public AccionTituloModel AccionTitulo { get; set; }

        public List<HorasExtraModel> HorasExtras { get; set; }

        // Prueba 
        public List<PercepcionModel> Pruebas { get; set; }

        public string Procedencia { get; set; }
        /// <summary>
        /// Starts true.
        /// </summary>
        public bool IsOk { get; set; } = true;
    }
}
