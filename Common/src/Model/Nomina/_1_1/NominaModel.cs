/*
 * Represents one 1.1 payroll receipt: employee and period data, a perceptions group, a deductions
 * group, and lists of disabilities and overtime. Totals are not stored. TotalPercepciones and
 * TotalDeducciones ask the nested groups to sum their lines on each read, and TotalNomina
 * subtracts the second from the first. Both groups start as empty objects, so the totals read 0
 * until their lists are filled.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_1
{
    public class NominaModel
    {
        public String UUID { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so callers can compare or concatenate it
        /// before it is set.
        /// </summary>
        public String IdGuidComprobante { get; set; } = "";
        public String Version { get; set; }
        public String RegistroPatronal { get; set; }
        public String NumeroEmpleado { get; set; }
        public String CURP { get; set; }
        public String TipoRegimen { get; set; }
        public String NumeroSeguridadSocial { get; set; }
        public DateTime FechaPago { get; set; }
        public DateTime FechaInicialPago { get; set; }
        public DateTime FechaFinalPago { get; set; }
        public String NumeroDiasPagados { get; set; }
        public String Departamento { get; set; }
        public String Clabe { get; set; }
        public String Banco { get; set; }
        public DateTime? FechaInicialRelacionLaboral { get; set; }
        public String Antiguedad { get; set; }
        public String Puesto { get; set; }
        public String TipoContracto { get; set; }
        public String TipoJornada { get; set; }
        public String PeriodicidadPago { get; set; }
        public double SalarioBaseCoutaAportacion { get; set; }
        public String RiesgoPuesto { get; set; }
        public double SalarioDiarioIntegreso { get; set; }
        public String IdGuidNomina { get; set; }
        /// <summary>
        /// Created up front so the totals can be read on a fresh object; if it is set to null,
        /// calcularTotalPercepciones returns 0.
        /// </summary>
        public PercepcionesModel Percepciones { get; set; } = new PercepcionesModel();
        public DeduccionesModel Deducciones { get; set; } = new DeduccionesModel();
        /// <summary>
        /// These two lists have no default and stay null until assigned.
        /// </summary>
        public List<IncapacidadModel> Incapacidades { get; set; } 
        public List<HorasExtraModel> HorasExtras { get; set; } 
        public string Procedencia { get; set; }
        public ComprobanteModel Listado { get; set; }

        /// <summary>
        /// Computed on every read and not cached, so changes to the nested lists show up at once.
        /// </summary>
        public Double TotalPercepciones
        {
            get
            {
                return calcularTotalPercepciones();
            }
        }

        public Double TotalDeducciones
        {
            get
            {
                return calcularTotalDeducciones();
            }
        }

        public Double TotalNomina
        {
            get
            {
                return calcularNomina();
            }
        }


        /// <summary>
        /// Adds the exempt and taxable sums of the perception lines. For example, lines of (gravado
        /// 1000, exento 200) and (300, 0) give 1500; a null Percepciones gives 0.
        /// </summary>
        public Double calcularTotalPercepciones()
        {
            Double total = 0;

            if (Percepciones != null)
            {
                Double sumTotalPercepcionGravado = 0;
                Double sumTotalPercepcionExento = 0;

                sumTotalPercepcionExento = Percepciones.calcularTotalPercepcionExento();
                sumTotalPercepcionGravado = Percepciones.calcularTotalPercepcionGravado();

                total = sumTotalPercepcionExento + sumTotalPercepcionGravado;
            }

             return total;
        }

        /// <summary>
        /// Does the same for deductions, adding the exempt and taxable sums of the deduction lines;
        /// a null Deducciones gives 0.
        /// </summary>
        public Double calcularTotalDeducciones()
        {
            Double total = 0;

            if (Deducciones != null)
            {
                Double sumTotalPercepcionGravado = 0;
                Double sumTotalPercepcionExento = 0;

                sumTotalPercepcionExento = Deducciones.calcularTotalDeduccionExento();
                sumTotalPercepcionGravado = Deducciones.calcularTotalDeduccionGravado();

                total = sumTotalPercepcionExento + sumTotalPercepcionGravado;
            }

            return total;
        }

        /// <summary>
        /// Net pay is perceptions minus deductions, for example 1500 - 400 = 1100. The result is
        /// not rounded and goes negative when deductions exceed perceptions.
        /// </summary>
        public Double calcularNomina()
        {
            Double total = 0;
           
            total = TotalPercepciones - TotalDeducciones;

            return total;
        }
    }
}
