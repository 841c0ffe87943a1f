/*
 * Severance-payment details for the perceptions: total paid, years of service and last ordinary
 * monthly salary, each checked by CFDIUtils.isMayorACero in its setter. An Ingreso object is
 * supplied to the constructor and can be replaced through setIngreso. Percepciones keeps one of
 * these through setSeparacionIndemnizacion, but none of the totals it computes read from it.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class SeparacionIndemimnizacion
    {
        private double totalPagado;
        private int numeroAnosServicio;
        private double ultimoSueldoMensualOrdinario;
        private Ingreso ingreso;
        public String uuid { get; set; }

        public SeparacionIndemimnizacion(Ingreso ingreso)
        {
            this.ingreso = ingreso;
        }

        public void setTotalPagado(double totalPagado)
        {
            CFDIUtils.isMayorACero(totalPagado);
            this.totalPagado = totalPagado;
        }

        public double getTotalPagado()
        {
            return totalPagado;
        }

        public void setNumeroAnosServicio(int numeroAnosServicio)
        {
            // The whole-number year count goes through the same check as the double amounts.
            CFDIUtils.isMayorACero(numeroAnosServicio);
            this.numeroAnosServicio = numeroAnosServicio;
        }

        public int getNumeroAnosServicio()
        {
            return numeroAnosServicio;
        }

        public void setUltimoSueldoMensualOrdinario(double ultimoSueldoMensualOrdinario)
        {
            CFDIUtils.isMayorACero(ultimoSueldoMensualOrdinario);
            this.ultimoSueldoMensualOrdinario = ultimoSueldoMensualOrdinario;
        }

        public double getUltimoSueldoMensualOrdinario()
        {
            return ultimoSueldoMensualOrdinario;
        }

        public void setIngreso(Ingreso ingreso)
        {
            this.ingreso = ingreso;
        }

        public Ingreso getIngreso()
        {
            return ingreso;
        }
    }
}
