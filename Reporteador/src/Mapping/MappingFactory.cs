/*
 * Picks the IMappingReporte that matches the parameters' TipoProcedencia. The three comprobante
 * listings go through MappingComprobanteFactory. Catalogue-like sources go through
 * MappingCatalogoFactory, and payments, the blacklist and related CFDIs are built directly. The
 * chosen mapping is kept in a field so that Dispose can dispose it. The expected order is select,
 * then get on the result, then Dispose.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Reporteador.src.Impl.Mapping;
using Reporteador.src.Impl.Mapping.MappingBlackList;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;
using System;
using System.Data.Common;
using Reporteador.src.Impl.Mapping.MappingCatalogos;
using Reporteador.src.Impl.Mapping.MappingComprobantePagos;

namespace Reporteador.src.Mapping
{
    public class MappingFactory : IMappingFactory
    {
        #region variables
        private ParametrosReportes _parametros;
        /// <summary>
        /// This holds the mapping from the most recent select; Dispose acts on it.
        /// </summary>
        private IMappingReporte mapping = null;

        #endregion

        #region constructores
        public MappingFactory(ParametrosReportes parametros)
        {
            if (parametros == null) throw new ArgumentNullException("Los parametros del reporte no deben ser nulas");
            this._parametros = parametros;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// This must follow a select that produced a mapping; with the field still null, the call
        /// throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            this.mapping.Dispose();
        }

        /// <summary>
        /// Each call replaces the field without disposing the previous mapping.
        /// </summary>
        public IMappingReporte select()
        {
            switch (_parametros.TipoProcedencia)
            {
                // The three listings (SAT, local, both) pass the same argument list to
                // MappingComprobanteFactory; only TipoProcedencia differs, so a new argument has
                // to be added to all three calls.
                case TipoProcedencia.LISTADO_TODOS:
                    // PathFull is read at this moment, so the caller has to set it before calling
                    // select.
                    mapping = new MappingComprobanteFactory(_parametros.TipoReportes,
                       _parametros.TipoProcedencia, _parametros.Comprobantes, _parametros.connection, _parametros.TipoVersion, _parametros.TipoVersionNomina, _parametros.TipoclaveNomina, _parametros.TotalCFDIS, _parametros.configuracion, _parametros.parametrosBusquedaSQL,
                       _parametros.TipoReporteColumnaFila, _parametros.PathFull, _parametros.TipoReportePersonalizado,
                       _parametros.IsPago, _parametros.IsPagosTotales, _parametros.IsPagoDocRelacionado,
                       _parametros.ListaColumnasTodasSeleccionadas,
                       _parametros.ListaColumnasComprobanteSeleccionadas,
                       _parametros.ListaColumnasConceptoSeleccionadas,
                       _parametros.ListaColumnasNominaSeleccionadas,
                         _parametros.ListaColumnasPagosSeleccionadas,
                         _parametros.ListaColumnasCFDIRelacionadosSeleccionadas).select();
                    break;
                case TipoProcedencia.LISTADO_LOCAL:
                    mapping = new MappingComprobanteFactory(_parametros.TipoReportes,
                        _parametros.TipoProcedencia, _parametros.Comprobantes, _parametros.connection, _parametros.TipoVersion, _parametros.TipoVersionNomina, _parametros.TipoclaveNomina, _parametros.TotalCFDIS, _parametros.configuracion, _parametros.parametrosBusquedaSQL,
                        _parametros.TipoReporteColumnaFila, _parametros.PathFull, _parametros.TipoReportePersonalizado,
                        _parametros.IsPago, _parametros.IsPagosTotales, _parametros.IsPagoDocRelacionado,
                        _parametros.ListaColumnasTodasSeleccionadas,
                       _parametros.ListaColumnasComprobanteSeleccionadas,
                       _parametros.ListaColumnasConceptoSeleccionadas,
                       _parametros.ListaColumnasNominaSeleccionadas,
                       _parametros.ListaColumnasPagosSeleccionadas,
                       _parametros.ListaColumnasCFDIRelacionadosSeleccionadas).select();
                    break;
                case TipoProcedencia.LISTADO_SAT:
                    mapping = new MappingComprobanteFactory(_parametros.TipoReportes,
                        _parametros.TipoProcedencia, _parametros.Comprobantes, _parametros.connection, _parametros.TipoVersion, _parametros.TipoVersionNomina, _parametros.TipoclaveNomina, _parametros.TotalCFDIS, _parametros.configuracion, _parametros.parametrosBusquedaSQL,
                        _parametros.TipoReporteColumnaFila, _parametros.PathFull, _parametros.TipoReportePersonalizado,
                        _parametros.IsPago, _parametros.IsPagosTotales, _parametros.IsPagoDocRelacionado,
                        _parametros.ListaColumnasTodasSeleccionadas,
                       _parametros.ListaColumnasComprobanteSeleccionadas,
                       _parametros.ListaColumnasConceptoSeleccionadas,
                       _parametros.ListaColumnasNominaSeleccionadas,
                        _parametros.ListaColumnasPagosSeleccionadas,
                        _parametros.ListaColumnasCFDIRelacionadosSeleccionadas).select();
                    break;
                // The catalogue, employee, supplier and CIEC query sources all hand the whole
                // parameter object to the catalog factory, which decides the concrete mapping itself
                // by TipoCatalogo.
                case TipoProcedencia.Catalogo:
                case TipoProcedencia.ConsultaDescargaXMLxRFCxCIEC:
                    mapping = new MappingCatalogoFactory(_parametros).select();
                    break;
                case TipoProcedencia.ComprobantePagos:
                    // The payments mapping receives the payment model and the comprobantes
                    // straight from the parameters.
                    mapping = new MappingReporteComprobantePagos(_parametros.connection, _parametros.configuracion, 
                           _parametros.ComprobantePagosModel, _parametros.TipoProcedencia, _parametros.TipoReportes, _parametros.parametrosBusquedaSQL, _parametros.Comprobantes);

                    break;
                case TipoProcedencia.ListaNegra:
                    // The blacklist mapping receives only the connection, the configuration and
                    // the ListaNegra data.
                    mapping = new MappingReporteBlackList(_parametros.connection, _parametros.configuracion, 
                           _parametros.ListaNegra);
                    break;
                case TipoProcedencia.CFDIRelacionado:
                    // TipoVersion is overwritten on the shared parameters object, and the change
                    // persists after select returns.
                    _parametros.TipoVersion = TipoVersion.TRES_TRES;
                    mapping = new Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos.FacacdeReporteCFDIRelacionadosTodos(_parametros.connection,  
                               _parametros.Comprobantes,  _parametros .TipoProcedencia, _parametros.TotalCFDIS , _parametros.configuracion, _parametros.parametrosBusquedaSQL); 
                    break;
                case TipoProcedencia.CatalogoEmpleados:
                    // Employee and supplier catalogues take the same route as Catalogo;
                    // MappingCatalogoFactory receives the whole parameter object.
                    mapping = new MappingCatalogoFactory(_parametros).select();
                    break;
                case TipoProcedencia.CatalogoProveedores:
                    mapping = new MappingCatalogoFactory(_parametros).select();
                    break;
                // An unhandled kind returns whatever the field already holds: null on the first
                // call, or the mapping from an earlier select on this instance.
                default:
                    break;
            }

            return mapping;
        }
        #endregion
    }
}
