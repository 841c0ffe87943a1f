/*
 * Records the receptor of a nómina comprobante as an employee in the local catalog when local
 * catalog listing is enabled. The constructor uses an injected IEmpleadoService, or builds an
 * EmpleadoService from the connection and the builder's configuracion. load and loadAsync repeat
 * the same steps: they read the comprobante from the builder, build an EmpleadoModel and call add
 * or addAsync. Both log any exception instead of throwing it. Neither reads the movimiento, so
 * issued and received comprobantes are treated alike.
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
using System.Threading.Tasks;

namespace Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos.Local
{
    public class LoadEmpleadoLocal : ILoadEmpleado
    {
        private IEmpleadoService _empleado = null;
        /// <summary>
        /// Last employee model built; each call of either method that passes the checks overwrites
        /// it.
        /// </summary>
        private EmpleadoModel _empleadoModel = null;

        private ParametrosManagerCSReporterLocalBuilder _parametrosCSReporter;

        private readonly TipoCatalogoListado _tipoCatalogoListado;

        public LoadEmpleadoLocal(IDbConnection connection, ParametrosManagerCSReporterLocalBuilder parametrosCSReporter, IEmpleadoService empleado = null)
        {
            _parametrosCSReporter = parametrosCSReporter;

            // The default EmpleadoService is built only when no service is injected; only then is
            // parametrosCSReporter.configuracion read.
            _empleado = empleado ?? new EmpleadoService(connection, parametrosCSReporter.configuracion);
        }
        
        public void load()
        {
            try
            {
                // The insert runs only when the flag is the exact string "true"; any null link in
                // the chain skips it silently.
                if (_parametrosCSReporter?.configuracion?.Settings?.Local?.IsListadoCatalogos == "true")
                {
                    string rfc = "", razonSocial = "", tipo = "";

                    // A null fecha becomes DateTime.MinValue in both dates through
                    // Convert.ToDateTime below.
                    var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();

                    // The employee is the receptor of the comprobante; each value is null when any
                    // link in its chain is null.
                    rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();

                    razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();

                    tipo = _parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante();

                    var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();

                    var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                    var tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipo);

                    // Admits only clave "N" with nómina data present. Example: clave "N" with
                    // NominaV11 set and V12 null makes the first disjunct true, so the employee is
                    // added. Clave "I" never passes, whatever the nómina data.
                    if (tipoClave == "N" &&
                               (!(isNomina11 == null && isNomina12 == null) || isNomina12.Count != 0))
                    {
                        // Both invoice dates take this comprobante's date, and OrigenProcedencia
                        // is the fixed "4".
                        _empleadoModel = new EmpleadoModel()
                        {
                            FechaUltimaFactura = Convert.ToDateTime(fecha),
                            FechaPrimeraFactura = Convert.ToDateTime(fecha),
                            RFC = rfc,
                            RazonSocial = razonSocial,
                            OrigenProcedencia = "4"
                        };

                        _empleado.add(_empleadoModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the method returns normally.
                Common.Loggin.LoggerService.LogError("Error en guardar los Empleado " + ex.Message);
            }
        }

        public async Task loadAsync()
        {
            // Mirrors load step for step and then awaits addAsync, so a rule change must be made
            // in both methods.
            try
            {
                if (_parametrosCSReporter?.configuracion?.Settings?.Local?.IsListadoCatalogos == "true")
                {
                    string rfc = "", razonSocial = "", tipo = "";

                    var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();

                    rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();

                    razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();

                    tipo = _parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante();

                    var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();

                    var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                    var tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipo);

                    if (tipoClave == "N" && (!(isNomina11 == null && isNomina12 == null) || isNomina12.Count != 0))
                    {
                        _empleadoModel = new EmpleadoModel()
                        {
                            FechaUltimaFactura = Convert.ToDateTime(fecha),
                            FechaPrimeraFactura = Convert.ToDateTime(fecha),
                            RFC = rfc,
                            RazonSocial = razonSocial,
                            OrigenProcedencia = "4"
                        };

                        // Awaited inside the try, so an asynchronous failure is caught and logged
                        // here.
                        await _empleado.addAsync(_empleadoModel);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar los Empleado " + ex.Message);
            }
        }
    }
}
