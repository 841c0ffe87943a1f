/*
 * Carries the parameters for a SAT web-service query: company RFC and its FIEL, the date range as
 * both strings and DateTime values, request and voucher filters, receiver RFCs, configuration and
 * an open connection. Nothing here validates the values or keeps the string and DateTime dates in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model.Certificados;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Certificados.EFirma
{
    public class ParametrosBusquedaWSSAT
    {
        public String RFC { get; set; }
        public EmpresaFIELModel FirmaModel { get; set; }
        public String FechaInicio { get; set; }
        public String FechaFinal { get; set; }
        public DateTime fechaInicialTime { get; set; }
        public DateTime fechaFinalTime { get; set; }
        public String TipoSolicitud { get; set; }
        public String Tipo { get; set; }
        public String TipoComprobante { get; set; }
        public String UUID { get; set; }
        public String RfcACuentaTerceros { get; set; }
        public String EstadoComprobante { get; set; }
        public String Complemento { get; set; }
        /// <summary>
        /// Starts as an empty list so receivers can be added without a null check; every other
        /// property defaults to null or DateTime.MinValue.
        /// </summary>
        public List<String> RFCReceptores { get; set; } = new List<string>();

        public Configuracion Configuracion { get; set; }
        public IDbConnection connection { get; set; }

    }
}
