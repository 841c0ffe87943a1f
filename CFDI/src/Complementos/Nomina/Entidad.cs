using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Entidad
    {
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        private String origenRecurso;
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        private double montoRecursoPropio;

        /// <summary>
        /// montoRecursoPropio stays 0 until set.
        /// </summary>
        public Entidad(String origenRecurso)
        {
            this.origenRecurso = origenRecurso;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public void setOrigenRecurso(String origenRecurso) 
        {
            this.origenRecurso = origenRecurso;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public String getOrigenRecurso() 
        {
            return this.origenRecurso;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public void setMontoRecursoPropio(double montoRecursoPropio) 
        {
            CFDIUtils.isMayorACero(montoRecursoPropio);
            this.montoRecursoPropio = montoRecursoPropio;
        }
        /// <summary>
        /// No entidades con fines no lucrativos
        /// </summary>
        public double getMontoRecursoPropio() 
        {
            return this.montoRecursoPropio;
        }
    }
}
