/*
 * orquestar and orquestarAsync run the same steps, one calling the synchronous loaders and the
 * other awaiting each async one in turn. Both first call prepararCarga, which may fill in the
 * movement, applies the blocking check, stops on a missing or already stored UUID, and maps the
 * CFDI_LOCAL row into a field that the later steps read. Any exception is logged and swallowed,
 * and writes finished before it are not undone here. isBloqueado exposes the last blocking result
 * to the caller.
 */
using Common.Loggin;
using Common.src.Clave;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.Bloqueo;
using Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos.Local;
using Negocio.src.Builder;
using Negocio.src.Impl.Manager.LoadManager;
using Negocio.src.Mappers;
using Negocio.src.Servicio;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.LoadManager.Manager
{
    /// <summary>
    /// Stores one local XML invoice: applies the administrator's blocking rules, then saves the
    /// CFDI_LOCAL row, the invoice tables under the local procedencia, the full listing and the
    /// employee, supplier and customer catalogs. An invoice already in the local table is not
    /// stored again (as in LoadLocalMetadataManager).
    /// </summary>
    public class LoadLocalManager : IManager
    {
        /// <summary>
        /// Supplies the parsed invoice, the configuration, the companies and the movement.
        /// prepararCarga may write a computed Movimiento back into it.
        /// </summary>
        private ParametrosManagerCSReporterLocalBuilder _parametrosCSReporter;
        /// <summary>
        /// The same connection is handed to every service and loader the run creates. This class
        /// neither opens nor disposes it.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Set by prepararCarga only when the invoice passes the checks. The store steps read its
        /// Status and PacCertificador.
        /// </summary>
        private CFDI_LOCAL _cfdi_local;
        /// <summary>
        /// Holds the result of the last blocking check. It is reset at the start of each
        /// prepararCarga, so a reused instance does not carry an old value over.
        /// </summary>
        private bool _isBloqueado = false;

        public LoadLocalManager(ParametrosManagerCSReporterLocalBuilder parametrosCSReporter, IDbConnection connection)
        {
            _parametrosCSReporter = parametrosCSReporter;
            _connection = connection;
        }

        /// <summary>
        /// The order matters. The CFDI_LOCAL row goes first, then the invoice tables, then
        /// LoadTodos for this UUID, and the employee, supplier and customer catalogs last.
        /// </summary>
        public void orquestar()
        {
            try
            {
                string uuid = prepararCarga();
                // Null means the invoice is blocked, has no UUID, or is already stored; in each
                // case nothing is written.
                if (uuid == null) return;
                new CFDILocalService(_connection, _parametrosCSReporter.configuracion).add(_cfdi_local);
                // DateTime.MinValue is passed as the date argument. The status and PAC come from
                // the CFDI_LOCAL row mapped in prepararCarga.
                new LoadCFDI(_connection, _parametrosCSReporter.configuracion).loadComprobanteFiscal(_parametrosCSReporter.getComprobanteCFDI(),
                    TipoProcedencia.LISTADO_LOCAL, DateTime.MinValue, _cfdi_local.Status, _parametrosCSReporter.getMovimiento(),
                    _cfdi_local.PacCertificador, _parametrosCSReporter.getPathXML());
                ILoadManager load = new LoadTodos(_connection, uuid, _parametrosCSReporter.configuracion);
                load.load();
                new LoadEmpleadoLocal(_connection, _parametrosCSReporter).load();
                new LoadProveedoresLocal(_connection, _parametrosCSReporter).load();
                new LoadClientesLocal(_connection, _parametrosCSReporter).load();
            }
            catch (Exception e)
            {
                // Only the message is logged and the exception is not rethrown, so the caller sees
                // a normal return.
                LoggerService.LogError("Error en guardar la info desde LoadLocalManager | " + e.Message);
            }
        }

        /// <summary>
        /// The steps are the same as in orquestar. Each is awaited before the next starts, so the
        /// write order is kept.
        /// </summary>
        public async Task orquestarAsync()
        {
            try
            {
                string uuid = prepararCarga();
                if (uuid == null) return;
                await new CFDILocalService(_connection, _parametrosCSReporter.configuracion).addAsync(_cfdi_local);
                await new LoadCFDI(_connection, _parametrosCSReporter.configuracion).loadComprobanteFiscalAsync(_parametrosCSReporter.getComprobanteCFDI(),
                    TipoProcedencia.LISTADO_LOCAL, DateTime.MinValue, _cfdi_local.Status, _parametrosCSReporter.getMovimiento(),
                    _cfdi_local.PacCertificador, _parametrosCSReporter.getPathXML());
                ILoadManager load = new LoadTodos(_connection, uuid, _parametrosCSReporter.configuracion);
                await load.loadAsync();
                await new LoadEmpleadoLocal(_connection, _parametrosCSReporter).loadAsync();
                await new LoadProveedoresLocal(_connection, _parametrosCSReporter).loadAsync();
                await new LoadClientesLocal(_connection, _parametrosCSReporter).loadAsync();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar la info desde LoadLocalManager | " + e.Message);
            }
        }

        /// <summary>
        /// Returns the UUID to store, or null when the invoice is blocked or already stored; maps
        /// the CFDI_LOCAL row on the way.
        /// </summary>
        private string prepararCarga()
        {
            // The reset comes before any early return, so a skipped invoice leaves _isBloqueado
            // false.
            _isBloqueado = false;
            var comprobante = _parametrosCSReporter.getComprobanteCFDI();
            // With no movement given, it is worked out from the program's companies, as LoadLocalMetadataManager does.
            if (string.IsNullOrWhiteSpace(_parametrosCSReporter.Movimiento))
                _parametrosCSReporter.Movimiento = MovimientoLocalUtils.ObtenerTipoMovimientoLocal(_parametrosCSReporter.Empresas,
                    comprobante?.getEmisor()?.getRFC()?.getRFC(), comprobante?.getReceptor()?.getRFC()?.getRFC());
            // Blocking is checked only when the configuration sets Bloqueo.IsActivar to
            // SeguridadComprobante.ISTRUE. The movement worked out above feeds the check.
            if (_parametrosCSReporter.configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
            {
                _isBloqueado = new BloqueoUtil(_parametrosCSReporter.configuracion,
                    comprobante?.getEmisor()?.getRFC()?.getRFC(), comprobante?.getReceptor()?.getRFC()?.getRFC(),
                    comprobante?.getTipoComprobante(), comprobante?.getVersion(),
                    comprobante.isImpuestosRetenidosIVA(), _parametrosCSReporter.getMovimiento()).bloquear();
            }
            if (_isBloqueado)
            {
                LoggerService.LogInfo("Bloqueado por el administrador");
                return null;
            }
            // The UUID is taken in upper case. A missing timbre makes the whole chain null, which
            // stops the load.
            string uuid = comprobante?.getTimbreFiscal()?.getUUID().getUUIDMayusculas();
            // A UUID already in the local table returns null before anything is mapped, so running
            // the same file again stores nothing.
            if (uuid == null || new CFDILocalService(_connection, _parametrosCSReporter.configuracion).isExist(uuid)) return null;
            // The row is mapped only after every check passes. When null is returned, _cfdi_local
            // still holds the earlier value, but orquestar returns before reading it.
            _cfdi_local = _parametrosCSReporter.MapingParametrosManagerCSReporterLocalBuilderToModel();
            return uuid;
        }

        /// <summary>
        /// Reports the outcome of the last prepararCarga. It is false before any run, and also when
        /// an invoice is skipped for being stored already.
        /// </summary>
        public bool isBloqueado()
        {
            return _isBloqueado;
        }
    }
}
