/*
 * Holds a payment date and the start and end of the paid period. There is no constructor, so each
 * date is DateTime.MinValue until its setter runs.
 */
using System;
using System.Xml.Serialization;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class FechaPago
    {
        private DateTime fecha;
        private DateTime fechaInicial;
        private DateTime fechaFinal;
        #region publics
        public void setFechaInicial(DateTime fechaInicial)
        {
            // Only the start date is passed to CFDIUtils.isValidFecha. The end and payment dates
            // are stored unchecked, and nothing compares the start with the end.
            CFDIUtils.isValidFecha(fechaInicial);
            this.fechaInicial = fechaInicial;
        }

        public DateTime getFechaInicial()
        {
            return this.fechaInicial;
        }

        public void setFechaFinal(DateTime fechaFinal)
        {
            this.fechaFinal = fechaFinal;
        }

        public DateTime getFechaFinal()
        {
            return this.fechaFinal;
        }

        public void setFecha(DateTime fecha)
        {
            this.fecha = fecha;
        }

        public DateTime getFecha()
        {
            return this.fecha;
        }
        #endregion
    }
}
