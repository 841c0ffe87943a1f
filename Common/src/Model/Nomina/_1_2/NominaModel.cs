/*
 * Represents one 1.2 payroll receipt with an issuer, a receiver, perception and deduction groups,
 * and sequences of other payments, subsidies, compensations, disabilities and overtime.
 * TotalPercepciones, TotalDeducciones and TotalOtrosPagos are stored values set by callers. Only
 * TotalIncapacidades and TotalNomina are computed, and they are recomputed on each read.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_2
{
    public class NominaModel
    {
        public String UUID { get; set; }
        /// <summary>
        /// Defaults to an empty string instead of null.
        /// </summary>
        public String IdGuidComprobante { get; set; } = "";
        public String Version { get; set; }
        public String TipoNomina { get; set; }
        public DateTime FechaPago { get; set; }
        public DateTime FechaInicialPago { get; set; }
        public DateTime FechaFinalPago { get; set; }
        public String NumeroDiasPagados { get; set; }
        /// <summary>
        /// Stored rather than computed from Percepciones; TotalNomina reads these three values as
        /// they were set.
        /// </summary>
        public Double TotalPercepciones { get; set; }
        public Double TotalDeducciones { get; set; }
        public Double TotalOtrosPagos { get; set; }
        public PatronModel Emisor { get; set; }
        public EmpleadoModel Receptor { get; set; }
        public IEnumerable<SubsidioAlEmpleoModel> SubsidioAlEmpleoModel { get; set; }
        public IEnumerable<CompensacionSaldosFavorModel> CompensacionSaldosFavorModel { get; set; }
        public IEnumerable<OtroPagoModel> OtrosPagos { get; set; }
        public IEnumerable<IncapacidadModel> Incapacidades { get; set; }
        public List<HorasExtraModel> HorasExtras { get; set; }
        public string IdGuidNomina { get; set; }
        public string Procedencia { get; set; }
        public ComprobanteModel Listado { get; set; }

        /// <summary>
        /// Sums ImporteMonetario over Incapacidades; a null or empty sequence gives 0. The sequence
        /// is enumerated again on each call, including every read of TotalIncapacidades.
        /// </summary>
        public Double calcularIncapacidades()
        {
            Double suma = 0;

            if (Incapacidades != null)
            {
                foreach (IncapacidadModel percepcion in Incapacidades)
                {
                    suma += percepcion.ImporteMonetario;
                }
            }

            return suma;
        }

        public PercepcionesModel Percepciones { get; set; } = new PercepcionesModel();
        public DeduccionesModel Deducciones { get; set; } = new DeduccionesModel();

        public Double TotalIncapacidades
        {
            get
            {
                return calcularIncapacidades();
            }
        }

        public Double TotalNomina
        {
            get
            {
                return calcularTotalNomina();
            }
        }


        /// <summary>
        /// Net pay is perceptions plus other payments minus deductions, for example 5000 + 200 -
        /// 800 = 4400. It uses the stored totals, not the nested groups.
        /// </summary>
        public Double calcularTotalNomina()
        {
            Double total = 0;

            total = TotalPercepciones + TotalOtrosPagos- TotalDeducciones;

            return total;
        }
    }
}
