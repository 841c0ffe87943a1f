/*
 * Holds the perception group of a 1.1 payroll: its identifiers, stored TotalGravado and
 * TotalExento, and the list of PercepcionModel lines. Its two sum methods walk the list on each
 * call, and NominaModel uses them for TotalPercepciones.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_1
{
    public class PercepcionesModel
    {
        public String UUID { get; set; }
        public Double TotalGravado { get; set; }
        public Double TotalExento { get; set; }
        public string Procedencia { get; set; }

        public String IdGuidPercepciones { get; set; }
        public String IdGuidNomina { get; set; }
        public List<PercepcionModel> Percepciones { get; set; }

        /// <summary>
        /// Adds each line's ImporteGravado; a null or empty list returns 0.
        /// </summary>
        public Double calcularTotalPercepcionGravado()
        {
            Double suma = 0;

            if (Percepciones != null)
            {
                foreach (PercepcionModel percepcion in Percepciones)
                {
                    suma += percepcion.ImporteGravado;
                }
            }

            return suma;
        }

        /// <summary>
        /// Uses the same loop over ImporteExento, with the same 0 result for a null list.
        /// </summary>
        public Double calcularTotalPercepcionExento()
        {
            Double suma = 0;

            if (Percepciones != null)
            {
                foreach (PercepcionModel percepcion in Percepciones)
                {
                    suma += percepcion.ImporteExento;
                }
            }

            return suma;
        }
    }
}
