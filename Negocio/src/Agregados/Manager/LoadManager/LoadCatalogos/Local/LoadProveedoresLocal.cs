/*
 * Records the emisor of a received comprobante as a supplier in the local catalog when local
 * catalog listing is enabled. The constructor uses an injected IProveedorService, or builds a
 * ProveedorService from the connection and the builder's configuracion. load and loadAsync apply
 * the same gates in the same order: the configuration flag, then a non-empty movimiento equal to
 * "RECIBIDA", then a non-nómina clave. They differ only in calling add or addAsync. Each method
 * builds its model in a local, so no state is kept between calls, and any exception is logged
 * rather than thrown.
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
    public class LoadProveedoresLocal : ILoadProveedores
    {
        private ParametrosManagerCSReporterLocalBuilder _parametrosCSReporter;

        /// <summary>
        /// Service that persists the supplier; set once in the constructor.
        /// </summary>
        private IProveedorService _proveedor = null;

        public LoadProveedoresLocal(IDbConnection connection, ParametrosManagerCSReporterLocalBuilder parametrosCSReporter, IProveedorService proveedor = null) 
        {
            _parametrosCSReporter = parametrosCSReporter;

            // The default ProveedorService is built only when no service is injected, reading
            // configuracion from the builder.
            _proveedor = proveedor ?? new ProveedorService(connection, parametrosCSReporter.configuracion);
        }

        public void load()
        {
            ProveedorModel proveedorModel = null;
            try
            {
                // Only the exact string "true" enables the load; a null anywhere in the chain
                // skips it without error.
                if (_parametrosCSReporter?.configuracion?.Settings?.Local?.IsListadoCatalogos == "true")
                {
                    string rfc = "", razonSocial = "", tipo = "";

                    // A null fecha becomes DateTime.MinValue through Convert.ToDateTime below.
                    var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
                    
                    string movimiento = _parametrosCSReporter.getMovimiento();

                    // Null and empty movimiento are both filtered out here without throwing, so
                    // only a non-empty value reaches the comparison below.
                    if (movimiento != null)
                    {
                        if (movimiento.Any())
                        {
                            // The supplier comes from the emisor, where the client loader reads
                            // the receptor.
                            rfc = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getRFC()?.getRFC();

                            razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getNombre();

                            // This call has no null-conditional, so a null comprobante throws here
                            // and is logged by the catch.
                            tipo = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();

                            var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();

                            var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                            var tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipo);

                            // Only received comprobantes feed the supplier catalog, and the match
                            // is case-sensitive.
                            if (movimiento == "RECIBIDA")
                            {
                                // Skips nómina. Example: clave "I" with NominaV11 null gives
                                // !(false) = true, so the supplier is added; clave "I" with
                                // NominaV11 set and a V12 list of one entry is skipped, as is any
                                // clave "N".
                                if (tipoClave != "N" &&
                                   !(isNomina11 != null && isNomina12 != null && isNomina12.Count > 0))
                                {
                                    // Both invoice dates take this comprobante's date, and
                                    // OrigenProcedencia is the fixed "4".
                                    proveedorModel = new ProveedorModel()
                                    {
                                        FechaUltimaFactura = Convert.ToDateTime(fecha),
                                        FechaPrimeraFactura = Convert.ToDateTime(fecha),
                                        RFC = rfc,
                                        RazonSocial = razonSocial,
                                        OrigenProcedencia = "4"
                                    };

                                    _proveedor.add(proveedorModel);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex) 
            {
                // Only the message is logged, and the call returns normally.
                Common.Loggin.LoggerService.LogError("Error en guardar los proveedores " + ex.Message);
            }
        }

        public async Task loadAsync()
        {
            // Same gates as load, ending in an awaited addAsync, so a rule change must be made in
            // both methods.
            try
            {
                if(_parametrosCSReporter?.configuracion?.Settings?.Local?.IsListadoCatalogos == "true")
                {
                    string rfc = "", razonSocial = "", tipo = "";

                    var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();

                    string movimiento = _parametrosCSReporter.getMovimiento();

                    if (movimiento != null)
                    {
                        if (movimiento.Any())
                        {
                            rfc = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getRFC()?.getRFC();

                            razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getNombre();

                            tipo = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();

                            var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();

                            var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                            var tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipo);

                            if (movimiento == "RECIBIDA")
                            {
                                if (tipoClave != "N" &&
                                   !(isNomina11 != null && isNomina12 != null && isNomina12.Count > 0))
                                {
                                    // A fresh local, so this path never shares its model with
                                    // load.
                                    var _proveedorModel = new ProveedorModel()
                                    {
                                        FechaUltimaFactura = Convert.ToDateTime(fecha),
                                        FechaPrimeraFactura = Convert.ToDateTime(fecha),
                                        RFC = rfc,
                                        RazonSocial = razonSocial,
                                        OrigenProcedencia = "4"
                                    };

                                    // Awaited inside the try, so a failed asynchronous insert is
                                    // logged instead of faulting the task.
                                    await _proveedor.addAsync(_proveedorModel);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar los proveedores " + ex.Message);
            }
        }
    }
}
