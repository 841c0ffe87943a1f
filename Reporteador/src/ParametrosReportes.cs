/*
 * Carries the report parameters taken from a ParametrosBuilder: the constructor reads the
 * builder's properties one by one, under a few different names (Empresas becomes Empresa,
 * ComprobantePagos becomes ComprobantePagosModel, IsPagoDocumentoRelacionado becomes
 * IsPagoDocRelacionado). The sequences, column lists and connection are the builder's own
 * references, so both objects see the same data. Most properties stay publicly settable
 * afterwards, while Path, IsReportePersonalizado and TipoReportePersonalizado are fixed by the
 * constructor. Dispose drops this object's references to its sequence properties and leaves the
 * rest alone.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src
{
    ///<summary>
    /// Clase que me contruye los parametros necesarios para reportes
    /// </summary>
    public class ParametrosReportes : IDisposable
    {
        /// <summary>
        /// A public field, unlike its neighbours, and it holds the same list object the builder was
        /// given.
        /// </summary>
        public List<string> ListaComplementosRetencion;
        public List<string> ListaColumnasTodasSeleccionadas { get; set; }
        public List<string> ListaColumnasComprobanteSeleccionadas { get; set; }
        public List<string> ListaColumnasConceptoSeleccionadas { get; set; }
        public List<string> ListaColumnasPagosSeleccionadas { get; set; }
        public List<string> ListaColumnasCFDIRelacionadosSeleccionadas { get; set; }
        public List<string> ListaColumnasNominaSeleccionadas { get; set; }
        public bool IsFechaPago { get; set; } = false;

        public DateTime FechaPagoDesde { get; set; } = DateTime.Now;

        public DateTime FechaPagoHasta { get; set; } = DateTime.Now;


        public TipoReporteColumnaFila TipoReporteColumnaFila { get; set; } = TipoReporteColumnaFila.FILA;

        public Configuracion configuracion { get; set; }

        /// <summary>
        /// Copied by value from the builder; nothing here ties it to the number of items in
        /// Comprobantes.
        /// </summary>
        public int TotalCFDIS { get; set; }

        /// <summary>
        /// Not assigned by the constructor, so it stays null until something sets it.
        /// </summary>
        public string PathFull { get; set; }
        public IEnumerable<BlackContribuyentesModel> ListaNegra { get; set; }
        public TipoclaveNomina TipoclaveNomina { get; set; }
        public TipoCatalogo TipoCatalogo { get; set; }
        public TipoProcedencia TipoProcedencia { get; set; }
        public TipoReportes TipoReportes { get; set; }
        public ParametrosBusquedaSQL parametrosBusquedaSQL { get; set; }
        public TipoVersion TipoVersion { get; set; }
        public IEnumerable<ComprobanteModel> Comprobantes { get; set; }
        public IEnumerable<ClienteModel> Clientes { get; set; }
        public IEnumerable<EmpleadoModel> Empleados { get; set; }
        public IEnumerable<EmpresaModel> Empresa { get; set; }
        public IEnumerable<Common.src.Model.Certificados.ConsultaWSSATModel> Consultas { get; set; }
        public IEnumerable<RetencionModel> Retenciones { get; set; }
        public IEnumerable<ProveedorModel> Proveedores { get; set; }
        public IEnumerable<ComprobantePagosModel> ComprobantePagosModel { get; set; }
        /// <summary>
        /// Not filled from the builder, which has no matching property; it stays null unless it is
        /// set after construction.
        /// </summary>
        public IEnumerable<ParametrosReporteBuilder> ParametrosComprobante { get; set; }
        public TipoFormatoReporte TipoFormato { get; set; }
        public TipoVersionNomina TipoVersionNomina { get; set; }
        /// <summary>
        /// Shared with the builder and left untouched by Dispose, so whoever created the connection
        /// still has to close or dispose it.
        /// </summary>
        public IDbConnection connection { get; set; }
        public string Path { get; private set; }
        public bool IsReportePersonalizado { get; private set; }
        public TipoReportePersonalizado TipoReportePersonalizado { get; private set; }
        /// <summary>
        /// IsPago, IsPagosTotales and IsPagoDocRelacionado have public setters here, unlike in the
        /// builder, so they can be changed after construction.
        /// </summary>
        public bool IsPago { get; set; }
        public bool IsPagosTotales { get; set; }
        public bool IsPagoDocRelacionado { get; set; }
        /// <summary>
        /// Only reads from the builder and never changes it; a builder with nothing set yields null
        /// references, zero enum and int values and false flags here, with the payment dates taken
        /// from the builder's creation time.
        /// </summary>
        public ParametrosReportes(ParametrosBuilder parametros)
        {
            this.TipoVersion = parametros.TipoVersion;
            this.TipoFormato = parametros.TipoFormato;
            this.TipoVersionNomina = parametros.TipoVersionNomina;
            this.Comprobantes = parametros.Comprobantes;
            this.connection = parametros.connection;
            this.parametrosBusquedaSQL = parametros.parametrosBusquedaSQL;
            this.Path = parametros.Path;
            this.TipoReportes = parametros.TipoReportes;
            this.TipoProcedencia = parametros.TipoProcedencia;
            this.Clientes = parametros.Clientes;
            this.Proveedores = parametros.Proveedores;
            this.Empleados = parametros.Empleados;
            this.Empresa = parametros.Empresas;
            this.TipoCatalogo = parametros.TipoCatalogo;
            this.ComprobantePagosModel = parametros.ComprobantePagos;
            this.ListaNegra = parametros.ListaNegra;
            this.TipoclaveNomina = parametros.TipoclaveNomina;
            this.TotalCFDIS = parametros.TotalCFDIS; 
            this.configuracion = parametros.configuracion;
            this.TipoReporteColumnaFila = parametros.TipoReporteColumnaFila;
            this.ListaColumnasTodasSeleccionadas = parametros.ListaColumnasTodasSeleccionadas;
            this.ListaColumnasComprobanteSeleccionadas = parametros.ListaColumnasComprobanteSeleccionadas;
            this.ListaColumnasConceptoSeleccionadas = parametros.ListaColumnasConceptoSeleccionadas;
            this.ListaColumnasNominaSeleccionadas = parametros.ListaColumnasNominaSeleccionadas;
            this.ListaColumnasPagosSeleccionadas = parametros.ListaColumnasPagosSeleccionadas;
            this.ListaColumnasCFDIRelacionadosSeleccionadas = parametros.ListaColumnasCFDIRelacionadosSeleccionadas;
            this.IsPago = parametros.IsPago;
            this.IsPagosTotales = parametros.IsPagosTotales;
            this.IsPagoDocRelacionado = parametros.IsPagoDocumentoRelacionado;
            this.IsReportePersonalizado = parametros.IsReportePersonalizado;
            this.TipoReportePersonalizado = parametros.TipoReportePersonalizado;
            this.Consultas = parametros.Consultas;
            this.Retenciones = parametros.Retenciones;
            this.IsFechaPago = parametros.IsFechaPago;
            this.FechaPagoDesde = parametros.FechaPagoDesde;
            this.FechaPagoHasta = parametros.FechaPagoHasta;
            this.ListaComplementosRetencion = parametros.ListaComplementosRetencion;
        }
        
        /// <summary>
        /// Works through each of the ten IEnumerable properties in turn; the column lists,
        /// ListaComplementosRetencion, the connection and all scalar settings are left as they are.
        /// </summary>
        public void Dispose()
        {
            // The null check guards Count, which would throw ArgumentNullException on a null
            // source.
            if (ListaNegra != null)
            {
                // Count() walks the whole sequence unless it is a collection, so a deferred query
                // is run again here; an empty but non-null sequence fails this test and keeps its
                // reference.
                if (ListaNegra.Count() > 0)
                {
                    ListaNegra.ToList().Clear();
                    // Setting the property to null is what releases this object's hold on the
                    // sequence; other holders, such as the builder, keep their own reference.
                    ListaNegra = null;
                }
            }
            // Same steps as for ListaNegra, repeated for every remaining sequence property.
            if (Comprobantes != null)
            {
                if (Comprobantes.Count() > 0)
                {
                    Comprobantes.ToList().Clear();
                    Comprobantes = null;
                }
            }
            if (Clientes != null)
            {
                if (Clientes.Count() > 0)
                {
                    Clientes.ToList().Clear();
                    Clientes = null;
                }
            }
            if (Empleados != null)
            {
                if (Empleados.Count() > 0)
                {
                    Empleados.ToList().Clear();
                    Empleados = null;
                }
            }
            if (Empresa != null)
            {
                if (Empresa.Count() > 0)
                {
                    Empresa.ToList().Clear();
                    Empresa = null;
                }
            }
            if (Consultas != null)
            {
                if (Consultas.Count() > 0)
                {
                    Consultas.ToList().Clear();
                    Consultas = null;
                }
            }
            if (Proveedores != null)
            {
                if (Proveedores.Count() > 0)
                {
                    Proveedores.ToList().Clear();
                    Proveedores = null;
                }
            }
            if (Retenciones != null)
            {
                if (Retenciones.Count() > 0)
                {
                    Retenciones.ToList().Clear();
                    Retenciones = null;
                }
            }
            if (ComprobantePagosModel != null)
            {
                if (ComprobantePagosModel.Count() > 0)
                {
                    ComprobantePagosModel.ToList().Clear();
                    ComprobantePagosModel = null;
                }
            }
            // Since the constructor never sets ParametrosComprobante, this block does anything
            // only when the property was assigned after construction.
            if (ParametrosComprobante != null)
            {
                if (ParametrosComprobante.Count() > 0)
                {
                    ParametrosComprobante.ToList().Clear();
                    ParametrosComprobante = null;
                }
            }
        }
    }
}
