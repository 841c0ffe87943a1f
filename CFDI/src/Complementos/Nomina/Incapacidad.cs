/*
 * Describes an incapacity record with a number of days, a type, a monetary amount, a discount and
 * a uuid property. The constructor requires the days and the type, while importeMonetario and
 * descuento stay 0 until their setters run. Every numeric setter passes its value to
 * CFDIUtils.isMayorACero before storing it, and the type is stored without any check.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Incapacidad
    {
        /// <summary>
        /// Stored as a double, so fractional day counts are accepted.
        /// </summary>
        private double diasIncapacidad;
        private String tipoIncapacidad;
        private double importeMonetario;
        private double descuento;
        public string uuid { get; set; }

        public Incapacidad(double diasIncapacidad, String tipoIncapacidad)
        {
            // Going through the setter applies the same check at construction. The setter also
            // stores the field, so this assignment stores the returned value a second time.
            this.diasIncapacidad = setDiasIncapacidad(diasIncapacidad);
            this.tipoIncapacidad = tipoIncapacidad;
        }
        public double setDiasIncapacidad(double diasIncapacidad)
        {
            CFDIUtils.isMayorACero(diasIncapacidad);
            this.diasIncapacidad = diasIncapacidad;
            return diasIncapacidad;
        }
        public double getDiasIncapacidad()
        {
            return this.diasIncapacidad;
        }
        public void setTipoIncapacidad(String tipoIncapacidad)
        {
            this.tipoIncapacidad = tipoIncapacidad;
        }
        public String getTipoIncapacidad()
        {
            return this.tipoIncapacidad;
        }
        public void setImporteMonetario(double importeMonetario)
        {
            CFDIUtils.isMayorACero(importeMonetario);
            this.importeMonetario = importeMonetario;
        }
        public double getImporteMonetario()
        {
            return this.importeMonetario;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public void setDescuento(double descuento)
        {
            CFDIUtils.isMayorACero(descuento);
            this.descuento = descuento;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public double getDescuento()
        {
            return this.descuento;
        }
    }
}
