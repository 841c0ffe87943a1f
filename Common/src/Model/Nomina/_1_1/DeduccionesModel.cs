/*
 * Holds the deduction group of a 1.1 payroll: its identifiers, stored totals and a list of
 * DeduccionModel lines. Its two methods add up the lines' taxable and exempt amounts each time
 * they are called. NominaModel.calcularTotalDeducciones calls both and adds the results.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_1
{
    public class DeduccionesModel
    {
        public String UUID { get; set; }
        public Double TotalGravado { get; set; }
        public Double TotalExento { get; set; }
        public List<DeduccionModel> Deducciones { get; set; } 
        public String IdGuidDeducciones { get; set; }
        public String IdGuidNomina { get; set; }
        public string Procedencia { get; set; }

        /// <summary>
        /// Adds each line's ImporteGravado. A null or empty list returns 0; for example, lines of
        /// 100.5 and 20 give 120.5.
        /// </summary>
        public Double calcularTotalDeduccionGravado ()
        {
            Double suma = 0;

            if (Deducciones != null)
            {
                foreach (DeduccionModel percepcion in Deducciones)
                {
                    suma += percepcion.ImporteGravado;
                }
            }

            return suma;
        }

        /// <summary>
        /// Uses the same loop over ImporteExento and also returns 0 for a null list.
        /// </summary>
        public Double calcularTotalDeduccionExento()
        {
            Double suma = 0;

            if (Deducciones != null)
            {
                foreach (DeduccionModel percepcion in Deducciones)
                {
                    suma += percepcion.ImporteExento;
                }
            }

            return suma;
        }
    }
}
