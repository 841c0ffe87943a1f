/*
 * Collects every input a report run needs in one mutable object: per-section parameter lists,
 * header lists for payroll and local taxes, selected column names, and flags and dates that pick
 * options. Callers fill the properties directly, since the class has no building methods. Dispose
 * then empties or drops the larger collections and forces a garbage collection. Most collections
 * start as empty instances, so code can add to them right after construction. After Dispose some
 * are null, so reuse must check first.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Reporteador.src.Impl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteBuilder : IDisposable
    {
        private readonly TipoReporteColumnaFila _tipoReporteColumnaFila;

        private readonly string _pathFull;

        public ParametrosReporteCaratulaResumen ParametrosReporteCaratulaResumen { get; set; }

        /// <summary>
        /// List-typed properties begin as empty lists so Add works without a null check; Dispose
        /// clears several of them but keeps the list objects.
        /// </summary>
        public List<ParametrosReporteCFDIRelacionados> ParametrosReporteCFDIRelacionados { get; set; } = new List<ParametrosReporteCFDIRelacionados>();
        /// <summary>
        /// Declared as IEnumerable but initialized with an empty List; Dispose replaces it with
        /// null only when it holds items.
        /// </summary>
        public IEnumerable<ParametrosReporteConceptos> ParametrosReporteConceptos { get; set; } = new List<ParametrosReporteConceptos>();
        /// <summary>
        /// Both this object and ParametrosConceptosClaveFila below are created empty, but the
        /// sequences inside them stay null until assigned.
        /// </summary>
        public ParametrosReporteConceptosTerceroClaveEspecializado ParametrosReporteConceptosTerceroClaveEspecializados { get; set; } = new ParametrosReporteConceptosTerceroClaveEspecializado();
        public IEnumerable<Especializado.ParametrosConceptosClaveFila> ParametrosReporteConceptosTerceroFilaClaveEspecializados { get; set; } = new List<Especializado.ParametrosConceptosClaveFila>();
        public Especializado.ParametrosConceptosClaveFila ParametrosConceptosClaveFila { get; set; } = new Especializado.ParametrosConceptosClaveFila();
        public IEnumerable<ParametrosReporteNomina> ParametrosReporteNomina { get; set; } = new List<ParametrosReporteNomina>();
        public List<ParametrosReportePagos> ParametrosReportePagos { get; set; } = new List<ParametrosReportePagos>();
        public List<ParametrosReporteCompleto> ParametrosReporteCompleto { get; set; } = new List<ParametrosReporteCompleto>();
        public List<ParametrosReporteCompletoDesglosadoIVATrasladado> ParametrosReporteCompletoDesglosadoIVATrasladado { get; set; } = new List<ParametrosReporteCompletoDesglosadoIVATrasladado>();
        public List<ParametrosReporteMetadatos> ParametrosReporteMetadatos { get; set; } = new List<ParametrosReporteMetadatos>();
        public List<ParametrosClientes> ParametrosClientes { get; set; } = new List<ParametrosClientes>();
        public List<ParametrosConsultaReporte> ParametrosConsultas { get; set; } = new List<ParametrosConsultaReporte>();
        public List<ParametrosRetencionReporte> ParametrosRetenciones { get; set; } = new List<ParametrosRetencionReporte>();
        public List<ParametrosProveedores> ParametrosProveedores { get; set; } = new List<ParametrosProveedores>();
        public List<ParametrosEmpleados> ParametrosEmpleados { get; set; } = new List<ParametrosEmpleados>();
        public List<ParametrosEmpresas> ParametrosEmpresas { get; set; } = new List<ParametrosEmpresas>();
        /// <summary>
        /// Despite the property name, the element type is ParametrosComprobanteModel, which wraps
        /// ComprobantePagosModel, not ParametrosReporteComprobantePagos.
        /// </summary>
        public List<ParametrosComprobanteModel> ParametrosReporteComprobantePagos { get; set; } = new List<ParametrosComprobanteModel>();


        public List<PercepcionReporteModel> PercepcionesEncabezados12 { get; set; } = new List<PercepcionReporteModel>();
        public List<string> PercepcionesEncabezados12String { get; set; } = new List<string>();
        public List<DeduccionModel> DeduccionesEncabezados12 { get; set; } = new List<DeduccionModel>();
        public List<OtroPagoModel> OtrosPagosEncabezados12 { get; set; } = new List<OtroPagoModel>();
        public List<IncapacidadModel> IncapacidadesEncabezados12 { get; set; } = new List<IncapacidadModel>();


        public List<HorasExtraModel> HorasExtra { get; set; } = new List<HorasExtraModel>();

        public List<ImpuestoLocalTrasladadoModel> ImpuestosTrasladosEncabezados { get; set; } = new List<ImpuestoLocalTrasladadoModel>();

        public List<ImpuestoLocalRetenidoModel> ImpuestosRetenidosEncabezados { get; set; } = new List<ImpuestoLocalRetenidoModel>();

        public List<ParametrosBlackList> ParametrosBlackLists { get; set; } = new List<ParametrosBlackList>();

        /// <summary>
        /// These column lists are public fields, not properties; each starts empty and Dispose
        /// leaves its contents untouched.
        /// </summary>
        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        public List<string> ListaComplementosRetencion = new List<string>();
        public List<string> ListaColumnasConceptoSeleccionadas = new List<string>();
        public List<string> ListaColumnasPagosSeleccionadas = new List<string>();
        public List<string> ListaColumnasCFDIRelacionadosSeleccionadas = new List<string>();
        public List<string> ListaColumnasNominaSeleccionadas = new List<string>();

        public bool IsOtroConcepto { get; set; }

        public TipoclaveNomina TipoclaveNomina { get; set; }

        public TipoReportePersonalizado TipoReporteEspecializado { get; set; }

        /// <summary>
        /// Until assigned, FechaPagoDesde and FechaPagoHasta hold DateTime.MinValue, the default
        /// for the struct.
        /// </summary>
        public DateTime FechaPagoDesde { get; set; }

        public DateTime FechaPagoHasta { get; set; }

        public string PathFull { get; set; }

        public bool IsFechaPago { get; set; } = false;

        public TipoFormatoReporte TipoFormatoReporte { get; set; }

        public bool IsHorasExtra { get; set; }

        public bool IsAccionesTitulos { get; set; }

        public bool IsJubilacionPensionRetiro { get; set; }

        public bool IsSeparacionIndemnizacion { get; set; }

        public bool IsSubsidioAlEmpleo { get; set; }

        public bool IsCompensacionSaldosAFavor { get; set; }

        public bool IsPagosPago { get; set; }

        public bool IsPagoDocumetoRelacionado { get; set; }

        public bool IsPagosTotales { get; set; }

        /// <summary>
        /// Releases data in place rather than freeing unmanaged resources. Lists are cleared, two
        /// IEnumerable properties and a non-empty ParametrosReporteCompleto are set to null, then
        /// finalizers and a full collection run. ParametrosConsultas, ParametrosRetenciones,
        /// ParametrosBlackLists, the header and column lists and the two specialized-concept
        /// objects are left as they are. A second call does no harm: a cleared list fails its Count
        /// check and a null reference is skipped.
        /// </summary>
        public void Dispose()
        {
            if (this.ParametrosReporteCaratulaResumen != null) {
                this.ParametrosReporteCaratulaResumen = null;
            }

            if (this.ParametrosReporteCFDIRelacionados != null)
            {
                // The Count test only skips Clear on empty lists; either way the list object
                // survives, so it can be filled again after Dispose.
                if (this.ParametrosReporteCFDIRelacionados.Count > 0)
                {
                    this.ParametrosReporteCFDIRelacionados.Clear();
                }
            }

            if (this.ParametrosReporteConceptos != null)
            {
                // Count() enumerates the sequence, so a deferred LINQ query stored here would
                // execute now. An empty sequence is kept, while a non-empty one becomes null and
                // later reads need a null check.
                if (this.ParametrosReporteConceptos.Count() > 0)
                {
                    this.ParametrosReporteConceptos = null;
                }
            }

            if (this.ParametrosReporteNomina != null)
            {
                if (this.ParametrosReporteNomina.Count() > 0)
                {
                    this.ParametrosReporteNomina = null;
                }
            }

            if (this.ParametrosReportePagos != null)
            {
                if (this.ParametrosReportePagos.Count > 0)
                {
                    this.ParametrosReportePagos.Clear();
                }
            }

            // Only a populated list is cleared and then set to null; an empty one survives. After
            // disposing a filled builder, ParametrosReporteCompleto.Add throws
            // NullReferenceException.
            if (ParametrosReporteCompleto != null)
            {
                if (ParametrosReporteCompleto.Count > 0)
                {
                    ParametrosReporteCompleto.Clear();
                    ParametrosReporteCompleto = null;
                }
            }

            if (this.ParametrosReporteMetadatos != null)
            {
                if (this.ParametrosReporteMetadatos.Count > 0)
                {
                    this.ParametrosReporteMetadatos.Clear();
                }
            }

            if (this.ParametrosClientes != null)
            {
                if (this.ParametrosClientes.Count > 0)
                {
                    this.ParametrosClientes.Clear();
                }
            }

            if (this.ParametrosProveedores != null)
            {
                if (this.ParametrosProveedores.Count > 0)
                {
                    this.ParametrosProveedores.Clear();
                }
            }

            if (this.ParametrosEmpleados != null)
            {
                if (this.ParametrosEmpleados.Count > 0)
                {
                    this.ParametrosEmpleados.Clear();
                }
            }


            if (this.ParametrosEmpresas != null)
            {
                if (this.ParametrosEmpresas.Count > 0)
                {
                    this.ParametrosEmpresas.Clear();
                }
            }

            if (this.ParametrosReporteComprobantePagos != null)
            {
                if (this.ParametrosReporteComprobantePagos.Count > 0)
                {
                    this.ParametrosReporteComprobantePagos.Clear();
                }
            }

            if (this.ParametrosReporteCompletoDesglosadoIVATrasladado != null)
            {
                if (this.ParametrosReporteCompletoDesglosadoIVATrasladado.Count > 0)
                {
                    this.ParametrosReporteCompletoDesglosadoIVATrasladado.Clear();
                }
            }

            // WaitForPendingFinalizers blocks until objects already queued for finalization are
            // done. Collect then forces a full collection of everything just released. Objects
            // finalized by this collection are not waited for.
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
