/*
 * Mutable struct of public fields for one perception row; the nullable amounts let a missing taxed
 * or exempt value stay null rather than zero.
 */
using System;

namespace Common.src.Model.Nomina._1_2.Reportes
{
    public struct PercepcionReporteModel
    {
        public string UUID;
        public string TipoPercepcion;
        public string Clave;
        public string Concepto;
        public Double? ImporteGravado;
        public Double? ImporteExento;
        public string IdGuidPercepcion;
        public string IdGuidPercepciones;
        public string Procedencia;
    }
}
