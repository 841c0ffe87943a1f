/*
 * Builds the report mapper for a requested report kind and invoice version. The constructor only
 * stores the connection, the invoices, the enum selectors, the configuration, the search
 * parameters and the report options. select() checks the invoices and connection for null, then
 * switches on TipoVersion to one of four per-version methods. Each of those switches on
 * TipoReportes and constructs a mapper or facade from the stored fields. The result is kept in a
 * field so that Dispose can release it. The intended order is to construct the factory, call
 * select once, use the returned mapper, and then dispose the factory.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Mapping;
using System;
using System.Collections.Generic;
using System.Data;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33.Conceptos_especializado;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40;

using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos.Especializados;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reporte_Personalizado;
using Reporteador.src.Impl.Mapping.MappingComprobante;
using Reporteador.src.Impl.Mapping.Reportes_Ambos;
using Reporteador.src.Impl.Mapping.Reportes_V33;

namespace Reporteador.src.Impl.Mapping
{
    // se encarga de la logica de crear el reporte general de comprobantes
    public class MappingComprobanteFactory : IMappingFactory, IDisposable
    {
        /// <summary>
        /// Report kind; together with TipoVersion it selects the concrete mapper in select().
        /// </summary>
        private readonly TipoReportes tipoReportes;
        /// <summary>
        /// Every mapper this factory builds receives this connection. Only select() rejects a null
        /// connection, so calling reporteV3, reporteV40, reporteV2 or reporteAmbos directly skips
        /// that check.
        /// </summary>
        private IDbConnection connection;
        /// <summary>
        /// The factory never enumerates this sequence. It passes the same reference to whichever
        /// mapper it builds, so a lazily evaluated sequence first runs inside that mapper.
        /// </summary>
        private IEnumerable<ComprobanteModel> comprobantes;
        //Valor que determina si el reporte debe de exportarse como Modo Fila o Columna        
        private readonly TipoReporteColumnaFila _tipoReporteColumnaFila;
        /// <summary>
        /// Passed unchanged to every mapper. No switch in this class branches on it.
        /// </summary>
        private TipoProcedencia TipoProcedencia;
        /// <summary>
        /// This is the sole input of the outer switch in select(). It is set only in the
        /// constructor, so one factory instance always dispatches to the same per-version method.
        /// </summary>
        private TipoVersion TipoVersion;
        /// <summary>
        /// Read only by the 3.2 payroll branch, which hands it to MappingFactoryNomina. The 3.3,
        /// 4.0 and mixed payroll mappers take tipoclaveNomina but not this value.
        /// </summary>
        private TipoVersionNomina TipoVersionNomina;
        /// <summary>
        /// Forwarded only to the payroll builders, meaning the ReporteNomina12 case of every
        /// version.
        /// </summary>
        private TipoclaveNomina tipoclaveNomina;
        /// <summary>
        /// Every mapper built here receives the configuration. The search parameters go to all of
        /// them except MappingReporteMetadatosAmbos.
        /// </summary>
        private readonly Configuracion _configuracion;
        private readonly ParametrosBusquedaSQL _parametrosBusquedaSQL;
        /// <summary>
        /// Passed to most mappers as the total invoice count; it is taken as given and never
        /// recomputed from comprobantes.
        /// </summary>
        private int _totalCFDIS = 0;
        /// <summary>
        /// Holds the mapper built by the last select() so Dispose can release it; calling select()
        /// again replaces it without disposing the previous one.
        /// </summary>
        private IMappingReporte mapping = null;
        /// <summary>
        /// Read only when ReportePersonalizado is requested with the mixed or 4.0 version. Because
        /// the field is public, a caller can change it after construction and before select(), and
        /// the new value is what the custom facade receives.
        /// </summary>
        public TipoReportePersonalizado _TipoReportePersonalizado;
        /// <summary>
        /// This flag and the two below are forwarded only to FacadeReportePersonalizado, in the
        /// order pago, totales, doc relacionado. Note that the constructor takes the last two
        /// parameters in the reverse order of their assignments below.
        /// </summary>
        private readonly bool _IsPago;
        private readonly bool _IsPagosTotales;
        private readonly bool _IsPagoDocRelacionado;

        #region Listados con las columnas del reporte
        /// <summary>
        /// The initializers are overwritten in the constructor, so these lists are null whenever
        /// the caller omits them; only the custom report reads them.
        /// </summary>
        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        public List<string> ListaColumnasConceptoSeleccionadas = new List<string>();
        public List<string> ListaColumnasNominaSeleccionadas = new List<string>();
        public List<string> ListaColumnasPagosSeleccionadas = new List<string>();
        /// <summary>
        /// Unlike the lists above, this one starts as null. The constructor overwrites it in the
        /// same way, so the initial value never matters.
        /// </summary>
        public List<string> ListaColumnasCFDIRelacionadosSeleccionadas = null;
        #endregion

        /// <summary>
        /// Handed only to the payroll mappers and to FacadeReporteCompletoV3Especializado_1. For
        /// every other report kind its value, null included, has no effect.
        /// </summary>
        private string _pathFuill = null;


        ///Constructor del Factory para el Mapping
        public MappingComprobanteFactory(  TipoReportes tipoReportes, 
                                           TipoProcedencia TipoProcedencia,
                                           IEnumerable<ComprobanteModel> comprobantes, 
                                           IDbConnection connection, 
                                           TipoVersion TipoVersion, 
                                           TipoVersionNomina tipoVersionNomina, 
                                           TipoclaveNomina tipoclaveNomina,
                                           int totalCFDIS, 
                                           Configuracion configuracion, 
                                           ParametrosBusquedaSQL parametrosBusquedaSQL, 
                                           TipoReporteColumnaFila tipoReporteColumnaFila , 
                                           string pathFull,
                                            TipoReportePersonalizado tipoReportePersonalizado,bool isPago = false, bool isPagosTotales = false, bool isPagosDocRelacionado = false, List<string> ListaColumnasTodasSeleccionadas = null, List<string> ListaColumnasComprobanteSeleccionadas = null, List<string> ListaColumnasConceptoSeleccionadas = null, List<string> ListaColumnasNominaSeleccionadas = null, List<string> ListaColumnasPagosSeleccionadas = null, List<string> ListaColumnasCFDIRelacionadosSeleccionadas = null
                                        )
        {
            // Nothing is validated here. Null invoices or a null connection surface only when
            // select() runs, and a null configuration or search-parameter object surfaces only
            // inside whichever mapper uses it.
            this.tipoReportes = tipoReportes;
            this.comprobantes = comprobantes;
            this.connection = connection;
            this.TipoProcedencia = TipoProcedencia;
            this.TipoVersion = TipoVersion;
            this.TipoVersionNomina = tipoVersionNomina;
            this.tipoclaveNomina = tipoclaveNomina;
            this._totalCFDIS = totalCFDIS;
            this._configuracion = configuracion;
            this._parametrosBusquedaSQL = parametrosBusquedaSQL;
            this._tipoReporteColumnaFila = tipoReporteColumnaFila;
            this._pathFuill = pathFull;
            this._TipoReportePersonalizado = tipoReportePersonalizado;
            this._IsPago = isPago;
            this._IsPagoDocRelacionado = isPagosDocRelacionado;
            this._IsPagosTotales = isPagosTotales;
            // Column lists are stored by reference; later changes by the caller show up in the
            // custom report.
            this.ListaColumnasTodasSeleccionadas = ListaColumnasTodasSeleccionadas;
            this.ListaColumnasComprobanteSeleccionadas = ListaColumnasComprobanteSeleccionadas;
            this.ListaColumnasConceptoSeleccionadas = ListaColumnasConceptoSeleccionadas;
            this.ListaColumnasNominaSeleccionadas = ListaColumnasNominaSeleccionadas;
            this.ListaColumnasPagosSeleccionadas = ListaColumnasPagosSeleccionadas;
            this.ListaColumnasCFDIRelacionadosSeleccionadas = ListaColumnasCFDIRelacionadosSeleccionadas;
        }

        /// <summary>
        /// Picks the mapper for the version, then the report kind. Both null checks run before
        /// dispatch, so an empty but non-null comprobantes sequence is accepted and only null
        /// fails.
        /// </summary>
        public IMappingReporte select()
        {            
            // The message goes in the paramName argument of ArgumentNullException, so it appears
            // as the parameter name, not the message.
            if (comprobantes == null) { throw new ArgumentNullException("La lista de los comprobantes no debe estar vacía."); }
            // The invoice check runs first. When both the invoices and the connection are null,
            // the exception reports the invoice message and never reaches this one.
            if (connection == null) { throw new ArgumentNullException("La conexión no debe estar nula."); }

            // If the chosen per-version method throws, the assignment below does not happen and
            // mapping keeps whatever the previous select() stored.
            switch (TipoVersion)
            {
                case TipoVersion.TRES_TRES:
                    mapping = reporteV3();
                    break;

                case TipoVersion.CUATRO_CERO:
                    mapping = reporteV40();
                    break;

                // Unlike the other versions, reporteV2 has no default branch: an unsupported
                // report kind returns null instead of throwing, and callers must check for it.
                case TipoVersion.TRES_DOS:
                    mapping = reporteV2();
                    break;

                // Ambos covers invoices of mixed versions, so it uses the version-independent
                // mappers where they exist.
                case TipoVersion.AMBOS:
                    mapping = reporteAmbos();
                    break;

                default:
                    // TipoVersion values outside these four, such as an unset or newly added
                    // value, end here.
                    throw new Exception("Tipo de reporte no permitido");                    
            }

            // The caller gets the same instance the factory holds. Disposing the factory therefore
            // disposes the mapper the caller is using, so the caller must finish with the mapper
            // before disposing the factory.
            return mapping;
        }

        /// <summary>
        /// Mapping for mixed versions. Several kinds (ReporteCompletoV3, ReporteOmegaNomina,
        /// ReporteMetadataServicioSat) share the full mixed mapper with ReporteCompleto;
        /// ReporteMetadata is reachable only through this version.
        /// </summary>
        public IMappingReporte reporteAmbos()
        {
            // Every case assigns a new object and the default throws, so reporteAmbos never
            // returns null.
            IMappingReporte imp = null;

            switch (tipoReportes)
            {
                case TipoReportes.ReporteCompleto:
                    // The mixed full mapper takes the search parameters but not _totalCFDIS,
                    // unlike the facades in the cases below.
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteMetadata:
                    // This mapper takes neither the total count nor the search parameters.
                    imp = new MappingReporteMetadatosAmbos(connection, _configuracion, comprobantes, TipoProcedencia);
                    break;
                case TipoReportes.ReporteConceptos:
                    imp = new FacadeReporteConceptosTodos(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCFDIRelacionado:
                    imp = new FacacdeReporteCFDIRelacionadosTodos(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReportePagos:
                    // Only this mixed case and ReporteNomina12 add an argument after the search
                    // parameters. Here it is the row/column mode.
                    imp = new FacadeReportePagosTodos(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _tipoReporteColumnaFila);
                    break;
                case TipoReportes.ReporteNomina12:
                    // No TipoVersionNomina is passed. The payroll layout for mixed versions is
                    // chosen only by tipoclaveNomina.
                    imp = new FacadeReporteNomina12Todos(connection, comprobantes, TipoProcedencia, tipoclaveNomina, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteCompletoDesglosadoIVATrasladado:
                    imp = new FacadeReporteCompletoDesglosadoIVATrasladadoTodas(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteComplementoParcialConstruccion:
                    // The mixed construction-complement facade takes the same six arguments as the
                    // 3.3 facade used in reporteV3.
                    imp = new FacadeReporteComplementoParcialConstruccionTodas(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTerceros:
                    // The third-party line-item kinds reuse the V3 facades for mixed versions too,
                    // same as in reporteV40.
                    imp = new FacadeReporteConceptosTercerosV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTercerosClave:
                    imp = new FacadeReporteConceptosTercerosClaveV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTercerosClaveFila:
                    imp = new FacadeReporteConceptosTercerosClaveFilaV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoEspecialV3:
                    // The special full report is the only full variant here that also receives the
                    // output path.
                    imp = new FacadeReporteCompletoV3Especializado_1(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteCompletoV3:
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoImpuestosLocalesV3:
                    imp = new FacadeReporteCompletoImpuestosLocales(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoImpuestosLocalesTodosV3:
                    imp = new FacadeReporteCompletoTodosImpuestosLocales(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReportePersonalizado:
                    // The null argument sits between the custom report type and the payment flags;
                    // the column lists follow in the order declared by the constructor.
                    imp = new FacadeReportePersonalizado(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL, _TipoReportePersonalizado, null, _IsPago, _IsPagosTotales, _IsPagoDocRelacionado, ListaColumnasTodasSeleccionadas, ListaColumnasComprobanteSeleccionadas, ListaColumnasConceptoSeleccionadas, ListaColumnasNominaSeleccionadas, ListaColumnasPagosSeleccionadas, ListaColumnasCFDIRelacionadosSeleccionadas);
                    break;
                case TipoReportes.ReporteOmegaNomina:
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteMetadataServicioSat:
                // In the mixed branch these two 3.3-named kinds map to the mixed full mapper.
                // reporteV3 maps them to MappingReporteCompletoV3, and reporteV40 maps them to
                // FacadeReporteCompletoV40.
                case TipoReportes.Conceptos_CT_Dolar_Peso_v3_3:
                case TipoReportes.Institucion_educativa_privada_v3_3:
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteNorvinix:
                    // In all three branches that support it, this facade gets neither the total
                    // count nor the row/column mode.
                    imp = new FacadeReporteNorvinix(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                default:
                    // Example: any TipoReportes value without a case above reaches this line and
                    // throws a plain Exception, whereas reporteV2 returns null for an unmatched
                    // kind.
                    throw new Exception("Reporte no encontrado");
            }

            return imp;
        }

        /// <summary>
        /// Version 3.2 supports only four kinds; ReporteComplementoParcialConstruccion reuses the
        /// plain full V2 mapper, so it yields the same layout as ReporteCompleto.
        /// </summary>
        public IMappingReporte reporteV2()
        {
            // The variable stays null when tipoReportes matches none of the four cases below.
            // There is no default branch to throw.
            var imp = (IMappingReporte)null;

            switch (tipoReportes)
            {
                case TipoReportes.ReporteCompleto:
                    // The fully qualified name is needed because the Reportes_V32 namespace is not
                    // among the usings.
                    imp = new Reporteador.src.Impl.Mapping.Reportes_V32.MappingReporteCompletoV2(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptos:
                    imp = new Reporteador.src.Impl.Mapping.Reportes_V32.MappingReporteConceptosV2(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteNomina12:
                    // Payroll goes through a second factory that also picks by TipoVersionNomina;
                    // this is the only branch that passes that value.
                    imp = new MappingFactoryNomina().selectNomina(connection, comprobantes, TipoProcedencia, TipoVersionNomina, tipoclaveNomina, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteComplementoParcialConstruccion:
                    imp = new Reporteador.src.Impl.Mapping.Reportes_V32.MappingReporteCompletoV2(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
            }
          
            // Example: TipoVersion.TRES_DOS with ReportePagos returns null here. select() then
            // stores null in mapping, and the null-conditional call in Dispose skips it.
            return imp;
        }

        /// <summary>
        /// Version 3.3 mapping. ReporteCompleto and ReporteCompletoV3 build the same mapper;
        /// ReporteOmegaNomina and ReporteMetadataServicioSat fall back to the mixed-version full
        /// mapper.
        /// </summary>
        public IMappingReporte reporteV3()
        {
            var imp = (IMappingReporte)null;

            switch (tipoReportes)
            {

                case TipoReportes.ReporteCompleto:
                    // The 3.3 full mapper takes the total count, unlike the mixed full mapper.
                    imp = new MappingReporteCompletoV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoEspecialV3:
                    // The special full report and the payroll case are the only 3.3 cases that
                    // need _pathFuill.
                    imp = new FacadeReporteCompletoV3Especializado_1(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteCompletoV3:
                case TipoReportes.Conceptos_CT_Dolar_Peso_v3_3:
                case TipoReportes.Institucion_educativa_privada_v3_3:
                    imp = new MappingReporteCompletoV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoImpuestosLocalesV3:
                    imp = new FacadeReporteCompletoImpuestosLocales(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoDesglosadoIVATrasladado:
                    // The 3.3 IVA breakdown uses a mapper class, while the 4.0 and mixed branches
                    // use facades for the same kind.
                    imp = new MappingReporteCompletoDesglosadoIVATrasladadoV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteComplementoParcialConstruccion:
                    // This construction facade has no version suffix. The mixed branch uses the
                    // Todas variant and 4.0 uses the V40 variant.
                    imp = new FacadeReporteComplementoParcialConstruccion(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptos:
                    imp = new MappingReporteConceptosV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTerceros:
                    imp = new FacadeReporteConceptosTercerosV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTercerosClave:
                    imp = new FacadeReporteConceptosTercerosClaveV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTercerosClaveFila:
                    imp = new FacadeReporteConceptosTercerosClaveFilaV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCFDIRelacionado:
                    imp = new MappingReporteCFDIRelacionadosV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReportePagos:
                    // The row/column mode passed here decides how payment data is laid out in the
                    // 3.3 payment report.
                    imp = new MappingReportePagosV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _tipoReporteColumnaFila);
                    break;
                case TipoReportes.ReporteNomina12:
                    // The 3.3 payroll mapper is also the one reporteV40 uses. It depends on
                    // tipoclaveNomina, not TipoVersionNomina.
                    imp = new MappingReporteNomina12V3(connection, comprobantes, TipoProcedencia, tipoclaveNomina, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteOmegaNomina:
                    // Payroll requested under this name is built as the mixed full report, the
                    // same as in the 4.0 and mixed branches.
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteMetadataServicioSat:
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteNorvinix:
                    imp = new FacadeReporteNorvinix(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                default:
                    // Example: ReporteMetadata, ReportePersonalizado and
                    // ReporteCompletoImpuestosLocalesTodosV3 have no case in this switch, so
                    // requesting any of them with version 3.3 throws here.
                    throw new Exception("Reporte no encontrado");
            }

            return imp;
        }

        /// <summary>
        /// Version 4.0 mapping. Third-party line items, local taxes and payroll reuse the V3
        /// classes, while full, IVA breakdown, construction, line-item, related-invoice and payment
        /// reports have 4.0-specific facades.
        /// </summary>
        public IMappingReporte reporteV40()
        {
            var imp = (IMappingReporte)null;

            switch (tipoReportes)
            {

                case TipoReportes.ReporteCompleto:
                    // The 4.0 full facade takes the same six arguments as the 3.3 full mapper, so
                    // switching versions changes only the class that is built.
                    imp = new FacadeReporteCompletoV40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoEspecialV3:
                    // Even under 4.0, the special full report is built by the V3 facade and still
                    // receives _pathFuill.
                    imp = new FacadeReporteCompletoV3Especializado_1(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteCompletoV3:
                case TipoReportes.Conceptos_CT_Dolar_Peso_v3_3:
                case TipoReportes.Institucion_educativa_privada_v3_3:
                    // ReporteCompletoV3 requested with version 4.0 yields the 4.0 full report, not
                    // the 3.3 one.
                    imp = new FacadeReporteCompletoV40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoImpuestosLocalesV3:
                    // Only the single local-tax report exists for 4.0.
                    // ReporteCompletoImpuestosLocalesTodosV3 has no case here and falls to the
                    // default.
                    imp = new FacadeReporteCompletoImpuestosLocales(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCompletoDesglosadoIVATrasladado:
                    imp = new FacadeReporteCompletoDesglosadoIVATrasladadoV40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteComplementoParcialConstruccion:
                    imp = new FacadeReporteComplementoParcialConstruccionV40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptos:
                    imp = new FacadeReporteConceptosV40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTerceros:
                    imp = new FacadeReporteConceptosTercerosV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTercerosClave:
                    imp = new FacadeReporteConceptosTercerosClaveV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteConceptosTercerosClaveFila:
                    imp = new FacadeReporteConceptosTercerosClaveFilaV3(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteCFDIRelacionado:
                    imp = new FacadeReporteCFDIRelacionadosV40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReportePagos:
                    // Payments for 4.0 use the Pagos 2.0 layout and, like the other payment
                    // reports, respect the row/column mode.
                    imp = new FacadeReportePagos20V40(connection, comprobantes, TipoProcedencia, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _tipoReporteColumnaFila);
                    break;
                case TipoReportes.ReporteNomina12:
                    // The 3.3 payroll mapper is reused unchanged for 4.0 invoices, with the same
                    // key and path arguments.
                    imp = new MappingReporteNomina12V3(connection, comprobantes, TipoProcedencia, tipoclaveNomina, _totalCFDIS, _configuracion, _parametrosBusquedaSQL, _pathFuill);
                    break;
                case TipoReportes.ReporteOmegaNomina:
                    // Both this case and ReporteMetadataServicioSat build the mixed full mapper,
                    // so their output does not depend on the 4.0 version.
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteMetadataServicioSat:
                    imp = new MappingReporteCompletoAmbos(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReporteNorvinix:
                    imp = new FacadeReporteNorvinix(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL);
                    break;
                case TipoReportes.ReportePersonalizado:
                    // The custom report screen builds its parameters with version 4.0.
                    imp = new FacadeReportePersonalizado(connection, _configuracion, comprobantes, TipoProcedencia, _parametrosBusquedaSQL, _TipoReportePersonalizado, null, _IsPago, _IsPagosTotales, _IsPagoDocRelacionado, ListaColumnasTodasSeleccionadas, ListaColumnasComprobanteSeleccionadas, ListaColumnasConceptoSeleccionadas, ListaColumnasNominaSeleccionadas, ListaColumnasPagosSeleccionadas, ListaColumnasCFDIRelacionadosSeleccionadas);
                    break;
                default:
                    // Example: ReporteMetadata or ReporteCompletoImpuestosLocalesTodosV3 requested
                    // with version 4.0 ends here with a plain Exception.
                    throw new Exception("Reporte no encontrado");
            }

            // Never null, since every case constructs an object and the default throws.
            return imp;
        }

        /// <summary>
        /// Before any select() call, mapping is null and this does nothing. The field is not
        /// cleared, so a second Dispose reaches the same mapper again.
        /// </summary>
        public void Dispose()
        {
            // Releases only the mapper from the last select(); the connection and the comprobantes
            // sequence stay owned by the caller.
            mapping?.Dispose();
        }
    }
}
