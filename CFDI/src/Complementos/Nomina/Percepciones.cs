/*
 * Holds the perceptions of a payroll complement: a list of DetalleNomina entries, declared totals,
 * and optional retirement and severance details. The calcular methods recompute totals from the
 * list and split the entries by getTipo into three groups: types 022, 023 and 025 as
 * separation/indemnity, 039 and 044 as retirement/pension, and every other type as salaries. The
 * valid methods compare each declared total with its recomputed counterpart by exact double
 * equality. NominaComprobante adds the three group totals to get its total perceptions.
 */
using System;
using System.Collections.Generic;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Percepciones
    {
        private double totalSueldos;
        private double totalSeparacionIndmnizacion;
        private double totalJubilacionPensionRetiro;
        private double totalGravado;
        private double totalExento;
        private List<DetalleNomina> perceciones;
        private JubilacionPensionRetiro jubilacionPensionRetiro;
        private SeparacionIndemimnizacion separacionIndemnizacion;
        public String uuid { get; set; }

        /// <summary>
        /// setTotalAgravado and setTotalExento validate, assign the field and return the value, so
        /// the assignments here store the same value a second time.
        /// </summary>
        public Percepciones(double totalAgravado, double totalExento)
        {
            this.totalGravado = setTotalAgravado(totalAgravado);
            this.totalExento = setTotalExento(totalExento);
            this.perceciones = new List<DetalleNomina>();
        }

        public void addPercepcion(DetalleNomina percepcion)
        {
            if (percepcion == null) throw new ArgumentNullException("Se debé agregar al menos una Perceción...");
            perceciones.Add(percepcion);
        }

        /// <summary>
        /// Sum of getImporteGravado over all entries, whatever their type.
        /// </summary>
        public double calcularTotalImporteGravado()
        {
            var total = 0.00;
            foreach (var detalleNomina in perceciones)
            {
                total += detalleNomina.getImporteGravado();
            }
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        public double calcularTotalImporteExento()
        {
            var total = 0.00;
            foreach (var detalleNomina in perceciones)
            {
                total += detalleNomina.getImporteExento();
            }
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        /// <summary>
        /// Example, before the final conversion: entries 001 (gravado 1000, exento 0), 022 (200,
        /// 100) and 039 (0, 50) give 1000 here, 300 in calcularTotalSeparacionIndemnizacion and 50
        /// in calcularTotalJubilacionPensionRetiro.
        /// </summary>
        public double calcularTotalTotalSueldos()
        {
            var totalExento = 0.00;
            var totalGravado = 0.00;
            var total = 00.00;
            foreach (var detalleNomina in perceciones)
            {
                // This exclusion list must match the type lists in the two methods below; a type
                // added there but not here would be counted twice in the overall perceptions
                // total.
                if (!(detalleNomina.getTipo() == "022") && !(detalleNomina.getTipo() == "023") && !(detalleNomina.getTipo() == "025") && !(detalleNomina.getTipo() == "039") && !(detalleNomina.getTipo() == "044"))
                {
                    totalGravado += detalleNomina.getImporteGravado();
                    totalExento += detalleNomina.getImporteExento();
                }
            }
            total = totalExento + totalGravado;
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        public double calcularTotalSeparacionIndemnizacion()
        {
            var totalExento = 0.00;
            var totalGravado = 0.00;
            var total = 00.00;
            foreach (var detalleNomina in perceciones)
            {
                if (detalleNomina.getTipo() == "022" || detalleNomina.getTipo() == "023" || detalleNomina.getTipo() == "025")
                {
                    totalGravado += detalleNomina.getImporteGravado();
                    totalExento += detalleNomina.getImporteExento();
                }
            }
            total = totalExento + totalGravado;
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        public double calcularTotalJubilacionPensionRetiro()
        {
            var totalExento = 0.00;
            var totalGravado = 0.00;
            var total = 00.00;
            foreach (var detalleNomina in perceciones)
            {
                if (detalleNomina.getTipo() == "039" || detalleNomina.getTipo() == "044")
                {
                    totalGravado += detalleNomina.getImporteGravado();
                    totalExento += detalleNomina.getImporteExento();
                }
            }
            total = totalExento + totalGravado;
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        public bool validTotalSueldos()
        {
            var isValido = false;
            // If setTotalSueldos was never called, the declared value compared here is 0.
            if (totalSueldos.Equals(calcularTotalTotalSueldos())) isValido = true;
            return isValido;
        }
        public bool validTotalSeparacionIndemnizacion()
        {
            var isValido = false;
            if (totalSeparacionIndmnizacion.Equals(calcularTotalSeparacionIndemnizacion())) isValido = true;
            return isValido;
        }
        public bool validTotalJubilacionPensionRetiro()
        {
            var isValido = false;
            if (totalJubilacionPensionRetiro.Equals(calcularTotalJubilacionPensionRetiro())) isValido = true;
            return isValido;
        }
        public bool validTotalGravado()
        {
            var isValido = false;
            if (totalGravado.Equals(calcularTotalImporteGravado())) isValido = true;
            return isValido;
        }
        public bool validTotalExento()
        {
            var isValido = false;
            if (totalExento.Equals(calcularTotalImporteExento())) isValido = true;
            return isValido;
        }

        public void setTotalSueldos(double totalSueldos)
        {
            CFDIUtils.isMayorACero(totalSueldos);
            this.totalSueldos = totalSueldos;
        }

        public double getTotalSueldos()
        {
            return totalSueldos;
        }

        public void setTotalSeparacionIndmnizacion(double totalSeparacionIndmnizacion)
        {
            CFDIUtils.isMayorACero(totalSeparacionIndmnizacion);
            this.totalSeparacionIndmnizacion = totalSeparacionIndmnizacion;
        }

        public double getTotalSeparacionIndmnizacion()
        {
            return totalSeparacionIndmnizacion;
        }

        public void setTotalJubilacionPensionRetiro(double totalJubilacionPensionRetiro)
        {
            CFDIUtils.isMayorACero(totalJubilacionPensionRetiro);
            this.totalJubilacionPensionRetiro = totalJubilacionPensionRetiro;
        }

        public double getTotalJubilacionPensionRetiro()
        {
            return totalJubilacionPensionRetiro;
        }

        /// <summary>
        /// Unlike the other setters, it returns the value, which the constructor uses.
        /// </summary>
        public double setTotalAgravado(double totalAgravado)
        {
            CFDIUtils.isMayorACero(totalAgravado);
            totalGravado = totalAgravado;
            return totalAgravado;
        }

        public double getTotalAgravado()
        {
            return totalGravado;
        }

        public double setTotalExento(double totalExento)
        {
            CFDIUtils.isMayorACero(totalExento);
            this.totalExento = totalExento;
            return totalExento;
        }

        public double getTotalExento()
        {
            return totalExento;
        }

        /// <summary>
        /// Replaces the list reference; null makes addPercepcion and every calcular method throw.
        /// </summary>
        public void setPerceciones(List<DetalleNomina> perceciones)
        {
            this.perceciones = perceciones;
        }

        public List<DetalleNomina> getPercepciones()
        {
            return perceciones;
        }

        public void setJubilacionPensionRetiro(JubilacionPensionRetiro jubilacionPensionRetiro)
        {
            this.jubilacionPensionRetiro = jubilacionPensionRetiro;
        }

        public JubilacionPensionRetiro getJubilacionPensionRetiro()
        {
            return jubilacionPensionRetiro;
        }

        public void setSeparacionIndemnizacion(SeparacionIndemimnizacion separacionIndemnizacion)
        {
            this.separacionIndemnizacion = separacionIndemnizacion;
        }

        public SeparacionIndemimnizacion getSeparacionIndemnizacion()
        {
            return separacionIndemnizacion;
        }
    }
}
