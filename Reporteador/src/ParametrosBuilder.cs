/*
 * Collects report parameters through a fluent builder: each add method stores one argument in the
 * matching property and returns the same builder, so calls chain in any order and a later call for
 * the same property replaces the earlier value. Nothing is validated or copied on the way in;
 * collections, lists and the connection are kept as the references given. Build hands the builder
 * to the ParametrosReportes constructor, which reads its properties at that moment. Properties
 * never set keep their type's default, such as null, zero or false, apart from the two payment
 * dates.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Catalogos;
using Common.src.Model.Certificados;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;
using System.Data;

namespace Reporteador.src
{
    public class ParametrosBuilder
    {
        /// <summary>
        /// A public field rather than a property; addListaComplementosRetencion stores the caller's
        /// list itself, so later changes to that list show through.
        /// </summary>
        public List<string> ListaComplementosRetencion;


        /// <summary>
        /// Most properties have public setters, so they can be assigned directly as well as through
        /// the add methods.
        /// </summary>
        public TipoVersion TipoVersion { get; set; }
        public TipoFormatoReporte TipoFormato { get; set; }
        public TipoCatalogo TipoCatalogo { get; set; }
        public TipoVersionNomina TipoVersionNomina { get; set; }
        public IEnumerable<ComprobanteModel> Comprobantes { get; set; }
        public CatalogosModel CatalogosModel { get; set; }
        public IEnumerable<ComprobantePagosModel> ComprobantePagos { get; set; }
        public IEnumerable<ClienteModel> Clientes { get; set; }
        public IEnumerable<BlackContribuyentesModel> ListaNegra { get; set; }
        public TipoclaveNomina TipoclaveNomina { get; set; }
        public IEnumerable<EmpleadoModel> Empleados { get; set; }
        public IEnumerable<EmpresaModel> Empresas { get; set; }
        public IEnumerable<ConsultaWSSATModel> Consultas { get; set; }
        public IEnumerable<RetencionModel> Retenciones { get; set; }
        public IEnumerable<ProveedorModel> Proveedores { get; set; }
        public IEnumerable<BlackContribuyentesModel> Contribuyentes { get; set; }
        /// <summary>
        /// The connection is only stored here; no method of this builder opens, closes or disposes
        /// it.
        /// </summary>
        public IDbConnection connection { get; set; }
        public ParametrosBusquedaSQL parametrosBusquedaSQL { get; set; }
        public string Path { get; set; }
        public TipoReportes TipoReportes { get; set; }
        public TipoReportePersonalizado TipoReportePersonalizado { get; set; }
        public TipoProcedencia TipoProcedencia { get; set; }
        /// <summary>
        /// Any int is accepted, including zero or a negative count.
        /// </summary>
        public int TotalCFDIS { get; set; }
        public Configuracion configuracion { get; set; }

        public List<string> ListaColumnasTodasSeleccionadas { get; set; }
        public List<string> ListaColumnasComprobanteSeleccionadas { get; set; }
        public List<string> ListaColumnasConceptoSeleccionadas { get; set; }
        public List<string> ListaColumnasPagosSeleccionadas { get; set; }
        public List<string> ListaColumnasCFDIRelacionadosSeleccionadas { get; set; }
        public List<string> ListaColumnasNominaSeleccionadas { get; set; }

        /// <summary>
        /// These four flags have private setters, so outside this class they change only through
        /// addIsReportePersonalizado, addIsPagosPago, addIsPagosPagoDocumentoRelacionado and
        /// addIsPagosTotales.
        /// </summary>
        public bool IsReportePersonalizado { get; private set; }
        public bool IsPago { get; private set; }
        public bool IsPagoDocumentoRelacionado { get; private set; }
        public bool IsPagosTotales { get; private set; }
        public TipoReporteColumnaFila TipoReporteColumnaFila { get; set; }

        /// <summary>
        /// Both dates default to DateTime.Now, read separately when the builder is created, so if
        /// left untouched they hold the creation time rather than the moment Build is called.
        /// </summary>
        public DateTime FechaPagoDesde { get; set; } = DateTime.Now;
        public DateTime FechaPagoHasta { get; set; } = DateTime.Now;
        public bool IsFechaPago { get; set; } = false;

        /// <summary>
        /// Returns this so the call can be chained; every add method below follows the same
        /// pattern.
        /// </summary>
        public ParametrosBuilder addConfiguraciones(Configuracion configuracion)
        {
            this.configuracion = configuracion;
            return this;
        }

        public ParametrosBuilder addTipoReporteColumnaFila(TipoReporteColumnaFila tipoReporteColumnaFila)
        {
            this.TipoReporteColumnaFila = tipoReporteColumnaFila;
            return this;
        }


        public ParametrosBuilder addTotalCFDIs(int totalCFDIS)
        {
            TotalCFDIS = totalCFDIS;
            return this;
        }

        public ParametrosBuilder addTipoVersion(TipoVersion tipoVersion)
        {
            TipoVersion = tipoVersion;
            return this;
        }
        public ParametrosBuilder addTipoFormato(TipoFormatoReporte tipoFormato)
        {
            TipoFormato = tipoFormato;
            return this;
        }
        public ParametrosBuilder addTipoVersionNomina(TipoVersionNomina TipoVersionNomina)
        {
            this.TipoVersionNomina = TipoVersionNomina;
            return this;
        }
        public ParametrosBuilder addTipoCatalogo(TipoCatalogo tipoCatalogo)
        {
            this.TipoCatalogo = tipoCatalogo;
            return this;
        }
        /// <summary>
        /// No check ties the two dates together, so a Desde later than Hasta is stored as given.
        /// </summary>
        public ParametrosBuilder addFechaPagoDesde(DateTime dateDesde)
        {
            this.FechaPagoDesde = dateDesde;
            return this;
        }
        public ParametrosBuilder addFechaPagoHasta(DateTime dateHasta)
        {
            this.FechaPagoHasta = dateHasta;
            return this;
        }

        /// <summary>
        /// Only sets the flag; the dates stay whatever addFechaPagoDesde, addFechaPagoHasta or the
        /// defaults left them.
        /// </summary>
        public ParametrosBuilder addisFechaPago(bool isFechaPago)
        {
            IsFechaPago = isFechaPago;
            return this;
        }

        public ParametrosBuilder addListaComplementosRetencion(List<string> ComplementosRetencion)
        {
            this.ListaComplementosRetencion = ComplementosRetencion;
            return this;
        }

        /// <summary>
        /// A deferred query passed here is not run; it is stored as is and runs whenever a consumer
        /// enumerates it.
        /// </summary>
        public ParametrosBuilder addComprobantes(IEnumerable<ComprobanteModel> Comprobantes)
        {
            this.Comprobantes = Comprobantes;
            return this;
        }

        public ParametrosBuilder addContribuyentes(IEnumerable<BlackContribuyentesModel> contribuyentesModels)
        {
            this.Contribuyentes = contribuyentesModels;
            return this;
        }
        public ParametrosBuilder addTipoClaveNomina(TipoclaveNomina tipoclaveNomina)
        {
            this.TipoclaveNomina = tipoclaveNomina;
            return this;
        }
        public ParametrosBuilder addEmpleados(IEnumerable<EmpleadoModel> Empleados)
        {
            this.Empleados = Empleados;
            return this;
        }
        public ParametrosBuilder addEmpresas(IEnumerable<EmpresaModel> empresas)
        {
            this.Empresas = empresas;
            return this;
        }
        public ParametrosBuilder addConsultas(IEnumerable<ConsultaWSSATModel> consultas)
        {
            this.Consultas = consultas;
            return this;
        }
        public ParametrosBuilder addRetenciones(IEnumerable<RetencionModel> retenciones)
        {
            this.Retenciones = retenciones;
            return this;
        }
        public ParametrosBuilder addProveedores(IEnumerable<ProveedorModel> Proveedores)
        {
            this.Proveedores = Proveedores;
            return this;
        }
        public ParametrosBuilder addClientes(IEnumerable<ClienteModel> Clientes)
        {
            this.Clientes = Clientes;
            return this;
        }
        /// <summary>
        /// Stored in ComprobantePagos; ParametrosReportes copies it into its ComprobantePagosModel
        /// property.
        /// </summary>
        public ParametrosBuilder addComprobantePagos(IEnumerable<ComprobantePagosModel> comprobantesPagos)
        {
            this.ComprobantePagos = comprobantesPagos;
            return this;
        }

        /// <summary>
        /// ListaNegra and Contribuyentes share the BlackContribuyentesModel element type but are
        /// separate properties set by separate methods.
        /// </summary>
        public ParametrosBuilder addListaNegra(IEnumerable<BlackContribuyentesModel> listaNegra)
        {
            this.ListaNegra = listaNegra;
            return this;
        }
        public ParametrosBuilder addCatalogos(CatalogosModel catalogosModel)
        {
            this.CatalogosModel = catalogosModel;
            return this;
        }
        public ParametrosBuilder addIDBConnection(IDbConnection connection)
        {
            this.connection = connection;
            return this;
        }
        public ParametrosBuilder addParametrosSQL(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
            return this;
        }
        /// <summary>
        /// The path string is stored without any null, empty or format check.
        /// </summary>
        public ParametrosBuilder addPath(string path)
        {
            this.Path = path;
            return this;
        }
        public ParametrosBuilder addTipoReportes(TipoReportes TipoReportes)
        {
            this.TipoReportes = TipoReportes;
            return this;
        }
        public ParametrosBuilder addTipoReportePersonalizado(TipoReportePersonalizado TipoReporte)
        {
            this.TipoReportePersonalizado = TipoReporte;
            return this;
        }
        public ParametrosBuilder addTipoProcedencia(TipoProcedencia tipoProcedencia)
        {
            this.TipoProcedencia = tipoProcedencia;
            return this;
        }

        /// <summary>
        /// Each column list is kept by reference, so changes the caller makes to it, before or
        /// after Build, are also seen through the built ParametrosReportes.
        /// </summary>
        public ParametrosBuilder addColumnasTodasSeleccionadas(List<string> listaColumnas)
        {
            ListaColumnasTodasSeleccionadas = listaColumnas;
            return this;
        }
        public ParametrosBuilder addColumnasComprobantesSeleccionadas(List<string> columnasComprobante)
        {
            ListaColumnasComprobanteSeleccionadas = columnasComprobante;
            return this;
        }
        public ParametrosBuilder addColumnasConceptoSeleccionadas(List<string> columnasConcepto)
        {
            ListaColumnasConceptoSeleccionadas = columnasConcepto;
            return this;
        }
        public ParametrosBuilder addColumnasPagosSeleccionadas(List<string> columnasPagos)
        {
            ListaColumnasPagosSeleccionadas = columnasPagos;
            return this;
        }
        public ParametrosBuilder addColumnasCFDIRelacionadosSeleccionadas(List<string> columnasCFDIRelacionados)
        {
            ListaColumnasCFDIRelacionadosSeleccionadas = columnasCFDIRelacionados;
            return this;
        }

        public ParametrosBuilder addColumnasNominaSeleccionadas(List<string> columnasNomina)
        {
            ListaColumnasNominaSeleccionadas = columnasNomina;
            return this;
        }

        /// <summary>
        /// Setting this flag does not touch TipoReportePersonalizado, which is set separately
        /// through addTipoReportePersonalizado.
        /// </summary>
        public ParametrosBuilder addIsReportePersonalizado(bool isPersonalizado)
        {
            IsReportePersonalizado = isPersonalizado;
            return this;
        }

        /// <summary>
        /// The three payment flags are independent; nothing here stops more than one of them being
        /// true at once.
        /// </summary>
        public ParametrosBuilder addIsPagosPago(bool isPago)
        {
            IsPago = isPago;
            return this;
        }

        /// <summary>
        /// Stored in IsPagoDocumentoRelacionado, which ParametrosReportes copies into its
        /// IsPagoDocRelacionado.
        /// </summary>
        public ParametrosBuilder addIsPagosPagoDocumentoRelacionado(bool isPagoDoc)
        {
            IsPagoDocumentoRelacionado = isPagoDoc;
            return this;
        }

        public ParametrosBuilder addIsPagosTotales(bool isTotales)
        {
            IsPagosTotales = isTotales;
            return this;
        }
        /// <summary>
        /// Each call returns a new ParametrosReportes built from the current values, so the builder
        /// can be changed and built again; enum, int, bool and date settings are copied, while the
        /// sequences, column lists and connection end up shared between the builder and every
        /// object built from it.
        /// </summary>
        public ParametrosReportes Build()
        {
            return new ParametrosReportes(this);
        }
    }
}
