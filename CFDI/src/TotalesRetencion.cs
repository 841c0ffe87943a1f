/*
 * Holds the totals of a retention: the operation, taxed, exempt and withheld amounts, a bimonthly
 * profit figure, the matching ISR, and a list of TotalesImpuestoRetenido lines. Each setter passes
 * its value to CFDIUtils.isMayorACero, stores it and returns it. Each getter passes the stored
 * value through convertDoubleGlobalizationUSD, so values are read back rounded to six decimals.
 * The list is created in the constructor, filled through addImpuestosRetenido and returned as the
 * same list object by getRetenidos. A TotalesImpuestoRetenido receives its TotalesRetencion in its
 * own constructor, but that does not add it to this list.
 */
using CFDI.src.Utils;
using System;
using System.Collections.Generic;

namespace CFDI.src
{
    public class TotalesRetencion
    {
        private List<TotalesImpuestoRetenido> ImpuestosRetenidos;
        /// <summary>
        /// All amounts start at 0, so calling a getter before its setter returns 0.
        /// </summary>
        private double MontoTotOperacion = 0; 
        private double MontoTotGrav = 0;
        private double MontoTotExent = 0;
        private double MontoTotRet = 0;
        private double UtilidadBimestral = 0;
        private double ISRCorrespondiente = 0;
       
        public TotalesRetencion()
        {
            this.ImpuestosRetenidos = new List<TotalesImpuestoRetenido>();
        }

        /// <summary>
        /// For example, setting 1234.5678912 stores that exact value. getMontoTotOperacion later
        /// formats it, parses it back and rounds it, returning 1234.567891.
        /// </summary>
        public double setMontoTotOperacion(double montoTotOperacion)
        {
            CFDIUtils.isMayorACero(montoTotOperacion);
            this.MontoTotOperacion = montoTotOperacion;
            return montoTotOperacion;
        }

        public double getMontoTotOperacion()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.MontoTotOperacion); 
        }

        public double setMontoTotGrav(double montoTotGrav)
        {
            CFDIUtils.isMayorACero(montoTotGrav);
            this.MontoTotGrav = montoTotGrav;
            return montoTotGrav;
        }

        public double getMontoTotGrav()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.MontoTotGrav);
        }

        public double setMontoTotExent(double montoTotExent)
        {
            CFDIUtils.isMayorACero(montoTotExent);
            this.MontoTotExent = montoTotExent;
            return montoTotExent;
        }

        public double getMontoTotExent()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.MontoTotExent);
        }

        public double setMontoTotRet(double montoTotRet)
        {
            CFDIUtils.isMayorACero(montoTotRet);
            this.MontoTotRet = montoTotRet;
            return montoTotRet;
        }

        public double getMontoTotRet()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.MontoTotRet);
        }

        public double setUtilidadBimestral(double utilidadBimestral) {
            CFDIUtils.isMayorACero(utilidadBimestral);
            this.UtilidadBimestral = utilidadBimestral;
            return utilidadBimestral;
        }

        public double getUtilidadBimestral() {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.UtilidadBimestral);
        }

        public double setISRCorrespondiente(double iSRCorrespondiente) {
            CFDIUtils.isMayorACero(iSRCorrespondiente);
            this.ISRCorrespondiente = iSRCorrespondiente;
            return iSRCorrespondiente;
        }

        public double getISRCorrespondiente() {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.ISRCorrespondiente);
        }

        /// <summary>
        /// Null is rejected with a plain Exception. The same line object can be added more than
        /// once.
        /// </summary>
        public void addImpuestosRetenido(TotalesImpuestoRetenido impuestoRenido)
        {
            if (impuestoRenido == null)
            {
                throw new Exception("El menos un impuesto Retenido debé tener...");
            }
            this.ImpuestosRetenidos.Add(impuestoRenido);
        }

        public List<TotalesImpuestoRetenido> getRetenidos()
        {
            return this.ImpuestosRetenidos;
        }
    }
}
