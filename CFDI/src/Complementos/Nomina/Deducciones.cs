/*
 * Collects payroll deduction entries and two declared totals, and can recompute those totals from
 * the entries to check them. Entries come in through addDeduccion or setDeduccion. The calcular
 * methods split them by type code: "002" counts as withheld tax and every other code counts as
 * other deductions. The valid methods compare each stored total with its recomputed value, and
 * they only work when a version 1.2 NominaComprobante was supplied.
 */
using System;
using System.Collections.Generic;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Deducciones
    {
        private double totalOtrasDeducciones;
        private double totalImpuestosRetenidos;
        /// <summary>
        /// Starts empty, and totals recomputed from an empty list are 0.
        /// </summary>
        private List<DetalleNomina> deducciones;
        private NominaComprobante nominaComprobante;
        public string uuid { get; set; }
        /// <param name="nominaComprobante">OPCIONAL EN NOMINA 1.1</param>
        /// <param name="totalOtrasDeducciones">OPCIONAL POR DEFAULT 0 EN NOMINA 1.2</param>
        /// <param name="totalImpuestosRetenidos">OPCIONAL POR DEFAULT 0 EN NOMINA 1.2</param>
        public Deducciones(NominaComprobante nominaComprobante = null, double totalOtrasDeducciones = 0, double totalImpuestosRetenidos = 0)
        {            
            // Both setters assign the field themselves and return the same value, so these
            // assignments store it a second time. Only the tax total goes through
            // CFDIUtils.isMayorACero here.
            this.totalOtrasDeducciones = setTotalOtrasDeducciones(totalOtrasDeducciones);
            this.totalImpuestosRetenidos = setTotalImpuestosRetenidos(totalImpuestosRetenidos);
            this.nominaComprobante = nominaComprobante;
            this.deducciones = new List<DetalleNomina>();
        }
        public void addDeduccion(DetalleNomina deduccion)
        {
            // Null entries are refused with an exception, so the loops can call getTipo on any
            // item added through this method.
            if (deduccion == null)
            {
                throw new Exception("Se debé agregar al menos una Deducción...");
            }
            deducciones.Add(deduccion);
        }
        /// <summary>
        /// Calcula el totalOtrasDeducciones de la lista de deducciones
        /// </summary>
        public double calcularTotalOtrasDeducciones()
        {
            double suma = 0;
            double resultado = 0;
            foreach (DetalleNomina dr in deducciones)
            {
                // Example: entries of type "002" with 100, "001" with 50 and "004" with 25 give 75
                // here and 100 in calcularTotalImpuestosRetenidos; only getImporteGravado is
                // summed.
                if (dr.getTipo() != "002")
                {
                    suma = suma + dr.getImporteGravado();
                }
            }
            resultado = suma;
            return CFDIUtils.convertDoubleGlobalizationUSD(resultado);
        }
        /// <summary>
        /// Calcula el totalImpuestosRetenidos de la lista de deducciones
        /// </summary>
        public double calcularTotalImpuestosRetenidos()
        {
            double suma = 0;
            double resultado = 0;
            foreach (DetalleNomina dr in deducciones)
            {
                if (dr.getTipo() == "002")
                {
                    suma = suma + dr.getImporteGravado();
                }
            }
            resultado = suma;
            return CFDIUtils.convertDoubleGlobalizationUSD(resultado);
        }

        public bool validTotalOtrasDeducciones()
        {
            bool isValid = false;
            // If nominaComprobante is null, which is the constructor default, this call throws
            // NullReferenceException before the version test.
            if (nominaComprobante.getVersion() != NominaComprobante.VERSION_1_2)
                throw new Exception("No se puede validar en la versión 1.1 de nómina");

            // Uses exact double equality, so the stored total must match the recomputed, converted
            // sum exactly, and any floating-point drift makes this false.
            if (getTotalOtrasDeducciones().Equals(calcularTotalOtrasDeducciones()))
            {
                isValid = true;
            }
            return isValid;
        }
        public bool validTotalImpuestosRetenidos()
        {
            bool isValid = false;
            if (nominaComprobante.getVersion() != NominaComprobante.VERSION_1_2)
                throw new Exception("No se puede validar en la versión 1.1 de nómina");

            if (getTotalImpuestosRetenidos().Equals(calcularTotalImpuestosRetenidos()))
            {
                isValid = true;
            }
            return isValid;
        }
        /// <summary>
        /// 1.2 OPCIONAL POR DEFAULT 0
        /// </summary>
        public double setTotalOtrasDeducciones(double totalOtrasDeducciones)
        {
            this.totalOtrasDeducciones = totalOtrasDeducciones;
            
            return totalOtrasDeducciones;
        }
        public double getTotalOtrasDeducciones()
        {
            return this.totalOtrasDeducciones;
        }
        /// <summary>
        /// 1.2 OPCIONAL POR DEFAULT 0
        /// </summary>
        public double setTotalImpuestosRetenidos(double totalImpuestosRetenidos)
        {
            CFDIUtils.isMayorACero(totalImpuestosRetenidos);
            this.totalImpuestosRetenidos = totalImpuestosRetenidos;
            return totalImpuestosRetenidos;
        }
        public double getTotalImpuestosRetenidos()
        {
            return this.totalImpuestosRetenidos;
        }
        /// <summary>
        /// Replaces the list reference itself, so later adds and totals use the caller's list.
        /// </summary>
        public void setDeduccion(List<DetalleNomina> deducciones)
        {
            this.deducciones = deducciones;
        }
        /// <summary>
        /// Returns the live list, so changes made through it alter the computed totals.
        /// </summary>
        public List<DetalleNomina> getDeduccions()
        {
            return this.deducciones;
        }
    }
}
