/*
 * Records the receptor of an issued comprobante as a client in the local catalog, but only when
 * local catalog listing is enabled. The constructor uses an injected IClienteService, or builds a
 * ClienteService from the connection and the builder's configuracion. load and loadAsync run the
 * same checks in the same order and differ only in calling add or addAsync. Both read the
 * comprobante, the movimiento and the configuration from the same builder. Any exception is logged
 * rather than thrown, so a failed insert returns normally to the caller.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model.Catalogos;
using Negocio.Contractos;
using Negocio.src.Builder;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Impl.Manager.LoadManager;
using Negocio.src.Servicio.CatalogoService;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos.Local
{
    public class LoadClientesLocal : ILoadClientes
    {
        /// <summary>
        /// Service that persists the client; it is fixed at construction and used by both load
        /// methods.
        /// </summary>
        private IClienteService _cliente;

        private ParametrosManagerCSReporterLocalBuilder _parametrosCSReporter;

        public LoadClientesLocal(IDbConnection connection, ParametrosManagerCSReporterLocalBuilder parametrosCSReporter, IClienteService cliente = null) 
        {
            _parametrosCSReporter = parametrosCSReporter;
            // The default ClienteService is built only when no service is passed, so
            // parametrosCSReporter.configuracion is read here only in that case.
            _cliente = cliente ?? new ClienteService(connection, parametrosCSReporter.configuracion);
        }

        /// <summary>
        /// Holds the last client built by load or loadAsync; each call that passes the checks
        /// replaces it, so both methods share it.
        /// </summary>
        ClienteModel _clienteModel = null;
        public void load()
        {
            try
            {
                // The flag must equal the exact string "true". A null builder, configuration or
                // Local section, or any other value such as "True", skips everything without an
                // error.
                if (_parametrosCSReporter?.configuracion?.Settings?.Local?.IsListadoCatalogos == "true")
                {
                    string rfc = "", razonSocial = "", tipo = "";

                    // With a null comprobante, fecha stays null, and Convert.ToDateTime below
                    // turns it into DateTime.MinValue for both dates.
                    var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();

                    string movimiento = _parametrosCSReporter.getMovimiento();

                    // An empty movimiento skips the insert. A null one makes Any throw, and the
                    // catch below logs it.
                    if (movimiento.Any())
                    {
                        rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();

                        razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();

                        // This call has no null-conditional, so a null comprobante throws here and
                        // the exception ends up in the log.
                        tipo = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();

                        var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();

                        var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                        // The clave from this conversion, not the raw type text, drives the nómina
                        // check below.
                        var tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipo);

                        // Only issued comprobantes feed the client catalog, and the comparison is
                        // case-sensitive.
                        if (movimiento == "EMITIDA")
                        {
                            // Excludes nómina. The insert runs when the clave is not "N" and the
                            // comprobante does not carry both a NominaV11 and a non-empty
                            // NominaV12 list. Example: clave "I" with both null gives !(false) =
                            // true, so the client is added; clave "I" with NominaV11 set and one
                            // V12 entry gives !(true) = false, so it is skipped.
                            if (tipoClave != "N" &&
                               !(isNomina11 != null && isNomina12 != null && isNomina12.Count > 0))
                            {
                                // The first and last invoice dates both take this comprobante's
                                // date, and OrigenProcedencia is the fixed "4" for every client
                                // loaded here.
                                _clienteModel = new ClienteModel()
                                {
                                    FechaUltimaFactura = Convert.ToDateTime(fecha),
                                    FechaPrimeraFactura = Convert.ToDateTime(fecha),
                                    RFC = rfc,
                                    RazonSocial = razonSocial,
                                    OrigenProcedencia = "4"
                                };

                                _cliente.add(_clienteModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the method then returns normally.
                Common.Loggin.LoggerService.LogError("Error en guardar los Clientes " + ex.Message);
            }
        }

        /// <summary>
        /// Metodo para cargar un Cliente a la base de datos
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync()
        {
            // Same checks and model as load, ending in an awaited addAsync, so any rule change has
            // to be made in both methods.
            try
            {
                if (_parametrosCSReporter?.configuracion?.Settings?.Local?.IsListadoCatalogos == "true")
                {
                    string rfc = "", razonSocial = "", tipo = "";

                    var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();

                    string movimiento = _parametrosCSReporter.getMovimiento();

                    if (movimiento.Any())
                    {
                        rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();

                        razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();

                        tipo = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();

                        var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();

                        var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                        var tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipo);

                        if (movimiento == "EMITIDA")
                        {
                            if (tipoClave != "N" &&
                               !(isNomina11 != null && isNomina12 != null && isNomina12.Count > 0))
                            {
                                _clienteModel = new ClienteModel()
                                {
                                    FechaUltimaFactura = Convert.ToDateTime(fecha),
                                    FechaPrimeraFactura = Convert.ToDateTime(fecha),
                                    RFC = rfc,
                                    RazonSocial = razonSocial,
                                    OrigenProcedencia = "4"
                                };

                                // Awaiting inside the try lets a failed asynchronous insert reach
                                // the catch and be logged, instead of faulting the returned task.
                                await _cliente.addAsync(_clienteModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar los Clientes " + ex.Message);
            }
        }
    }
}
