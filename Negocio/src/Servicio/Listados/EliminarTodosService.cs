/*
 * Deletes stored listings (employees, clients, suppliers, blacklisted taxpayers, vouchers, CFDI
 * lists, metadata, payment vouchers and withholdings), either all of them or only those from one
 * source. The constructor builds every service on one shared connection and configuration. Each
 * source-specific method first deletes that source's rows. Only after all of its deletes does it
 * call updateByOrigenProcedencia, pairing the other source's origin code with the combined origin
 * code.
 */
using System.Data;
using Negocio.src.Contratos;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio.BlackList;
using Common.src.Model.BlackList;
using Common.src.Model.Catalogos;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.Servicio;
using Negocio.src.Contratos.Metadata_;
using Negocio.src.Servicio.Metadata_;
using Common.src.Entidades.Metadatos;
using Common.src.Entidades;
using Negocio.src.Contratos.BlackList;
using Negocio.Contractos;

namespace Negocio.src.Servicio.Listados
{
    /// <summary>
    /// Holds one instance of each listing service. Public methods run their calls one after another
    /// with no check between them, so later calls still run when an earlier one returns false.
    /// </summary>
    public class EliminarTodosService 
    {
        private ICFDITodosService _CFDITodosService;
        private ICFDISATService _CFDISATService;
        private ICFDILocalService _CFDILocalService;
        private IBlackContribuyenteService _blackContribuyenteService = null;

        private IComprobanteService _comprobanteService = null;

        private IClienteService _clienteService = null;
        private IEmpleadoService _empleadoService = null;
        private IProveedorService _proveedorService = null;

        private IComprobantePagosService _comprobantePagoService = null;
        private IRetencionService _retencionService = null;

        private IMetadataService _metadataService = null;

        private readonly Configuracion _configuracion;
        /// <summary>
        /// Passed to every service. Nothing in this class opens, closes or disposes it, so its
        /// lifetime belongs to the caller.
        /// </summary>
        private IDbConnection _connection = null;

        /// <summary>
        /// PROCEDENCIA_* codes go only to deleteByProcedencia on vouchers and metadata.
        /// ORIGEN_PROCEDENCIA_* codes go to the origin-based delete and update calls of the other
        /// services. The two sets use different values for the same source name: local is "2" in
        /// one set and "4" in the other.
        /// </summary>
        private static string PROCEDENCIA_LOCAL = "2";
        private static string PROCEDENCIA_SAT = "1";
        private static string ORIGEN_PROCEDENCIA_SAT = "3";
        private static string ORIGEN_PROCEDENCIA_LOCAL = "4";
        /// <summary>
        /// The combined origin code is never passed to a delete. It is only the second argument of
        /// the update calls.
        /// </summary>
        private static string ORIGEN_PROCEDENCIA_SAT_LOCAL = "1";

        /// <summary>
        /// Every service gets the same connection and configuration, so they all operate on the
        /// same database.
        /// </summary>
        public EliminarTodosService(IDbConnection connection, Configuracion configuracion)
        {
            this._connection = connection;
            this._configuracion = configuracion;

            this._CFDITodosService = new CFDITodosService(connection, configuracion);
            this._CFDISATService = new CFDISATService(connection, configuracion);
            this._CFDILocalService = new CFDILocalService(connection, configuracion);
            this._comprobanteService = new Negocio.Servicio.ComprobanteService(connection, configuracion);

            this._blackContribuyenteService = new BlackContribuyenteService(connection, configuracion);

            this._clienteService = new ClienteService(connection, configuracion);
            this._proveedorService = new ProveedorService(connection, configuracion);
            this._empleadoService = new EmpleadoService(connection, configuracion);

            this._comprobantePagoService = new ComprobantePagosService(connection, configuracion);

            this._metadataService = new MetadataService(this._connection, this._configuracion);

            this._retencionService = new RetencionService(_connection, _configuracion);

        }

        /// <summary>
        /// Empties every listing regardless of source. Each call's result overwrites the previous one, so the
        /// return value reflects only the last call (withholdings). Earlier calls still run even if
        /// one reports failure.
        /// </summary>
        public bool vaciarTodosLosListados() {
            bool resultado = false;

            // No filter is passed, so rows with every origin code, the combined one included, are
            // removed.
            resultado = this._empleadoService.deleteAll();

            resultado = this._clienteService.deleteAll();

            resultado = this._proveedorService.deleteAll();

            resultado = this._blackContribuyenteService.deleteAll();

            resultado = this._comprobanteService.deleteAll();

            resultado = this._CFDILocalService.deleteAll();
            resultado = this._CFDITodosService.deleteAll();
            resultado = this._CFDISATService.deleteAll();

            resultado = this._metadataService.deleteAll();
            resultado = this._comprobantePagoService.deleteAll();
            resultado = this._retencionService.deleteAll();

            return resultado;
        }


        /// <summary>
        /// Removes local-source data. Vouchers and metadata go by the local source code, the other
        /// listings by the local origin code, and the whole local CFDI list through deleteAll. The
        /// six services that take an origin code are then updated with ORIGEN_PROCEDENCIA_SAT and
        /// ORIGEN_PROCEDENCIA_SAT_LOCAL. Withholdings and the SAT CFDI list are untouched. The
        /// returned value is only that of the payment-voucher update.
        /// </summary>
        public bool eliminarLocalTodos()
        {
            bool resultado = false;

            resultado = _comprobanteService.deleteByProcedencia(PROCEDENCIA_LOCAL);
            resultado = _metadataService.deleteByProcedencia(PROCEDENCIA_LOCAL);

            resultado = _clienteService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL);
            resultado = _proveedorService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL);
            resultado = _empleadoService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL);
            resultado = _blackContribuyenteService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL);

            resultado = _CFDITodosService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL);
            // Unlike the other listings, the local CFDI list is emptied entirely rather than
            // filtered by origin.
            resultado = _CFDILocalService.deleteAll();

            resultado = _comprobantePagoService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL);

            // Vouchers and metadata get no update here; only the services filtered by origin code
            // do.
            resultado = _clienteService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _proveedorService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _empleadoService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _blackContribuyenteService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _CFDITodosService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _comprobantePagoService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT, ORIGEN_PROCEDENCIA_SAT_LOCAL);

            return resultado;
        }



        /// <summary>
        /// Mirrors eliminarLocalTodos with the codes swapped. SAT codes "1" and "3" drive the
        /// deletes, and the SAT CFDI list is emptied through deleteAll. The updates pair
        /// ORIGEN_PROCEDENCIA_LOCAL with the combined code. Withholdings and the local CFDI list
        /// are left alone, and only the last update's result is returned.
        /// </summary>
        public bool eliminarSATTodos() {
            bool resultado = false;

            resultado = _comprobanteService.deleteByProcedencia(PROCEDENCIA_SAT);
            resultado = _metadataService.deleteByProcedencia(PROCEDENCIA_SAT);

            resultado = _clienteService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT);
            resultado = _proveedorService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT);
            resultado = _empleadoService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT);

            resultado = _blackContribuyenteService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT);
            resultado = _CFDITodosService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT);

            // The SAT CFDI list is cleared completely instead of by origin code, matching how the
            // local method treats its own CFDI list.
            resultado = _CFDISATService.deleteAll();
            resultado = _comprobantePagoService.deleteByOrigenProcedencia(ORIGEN_PROCEDENCIA_SAT);

            resultado = _clienteService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _proveedorService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _empleadoService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _blackContribuyenteService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _CFDITodosService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL, ORIGEN_PROCEDENCIA_SAT_LOCAL);
            resultado = _comprobantePagoService.updateByOrigenProcedencia(ORIGEN_PROCEDENCIA_LOCAL, ORIGEN_PROCEDENCIA_SAT_LOCAL);

            return resultado;
        }
    }
}
