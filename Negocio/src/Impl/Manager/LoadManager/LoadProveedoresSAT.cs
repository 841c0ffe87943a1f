/*
 * Adds at most one supplier row per call, built from the invoice held in the builder.
 * Configuration, movement, metadata and the parsed invoice are all read from the builder at call
 * time, not at construction. The movement must already be set on the builder, as
 * LoadMetadataManager.orquestar does through setMovimiento, because only "RECIBIDA" passes. load
 * and loadAsync run the same steps and differ only in whether the supplier service call is
 * awaited. Exceptions are logged inside each method and not rethrown, so a caller cannot tell a
 * failure from a skipped invoice.
 */
using Common.Loggin;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Negocio.Servicio;
using Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos;
using Negocio.src.Builder;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio;
using Negocio.src.Servicio.CatalogoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.LoadManager
{
    /// <summary>
    /// Records the issuer of a received, non-payroll invoice as a supplier with origin "3". It uses
    /// the metadata when present, and the parsed invoice otherwise.
    /// </summary>
    public class LoadProveedoresSAT : ILoadProveedores, ILoadManager
    {
        /// <summary>
        /// The builder is shared with the caller, and every value is read through it when load
        /// runs, so changes made between construction and load are seen.
        /// </summary>
        private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;

        private IProveedorService _proveedor = null;

        /// <summary>
        /// The connection is used only to build the default supplier service and is not kept.
        /// </summary>
        public LoadProveedoresSAT(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter,
             IProveedorService proveedor = null)
        {
            _parametrosCSReporter = parametrosCSReporter;
            // A supplied service is used as given. Only when none is passed is the right side
            // evaluated, and then the builder must not be null or its Configuracion access throws.
            this._proveedor = proveedor ?? new ProveedorService(connection, parametrosCSReporter.Configuracion);
        }

        public void load()
        {
            ProveedorModel proveedorModel = null;


            // Inside this try, a metadata object with a null emisor throws at the member access.
            // So does a missing parsed invoice when metadata is null, at getTipoComprobante. The
            // catch logs either case, and no supplier is added.
            try
            {
                // The setting is compared as the exact string "true"; any other value, including
                // null, disables the supplier listing.
                if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoCatalogos == "true")
                {
                    string rfcProveedor = "";
                    string nombreProveedor = "";
                    string tipoComprobante = "";
                    // The date comes from the parsed invoice even when the RFC comes from
                    // metadata. A null date converts to DateTime.MinValue.
                    DateTime? fechaEmision = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
                    string movimiento = _parametrosCSReporter.getMovimiento();

                    // Metadata takes precedence even when a parsed invoice is also present. In
                    // that case only the emission date comes from the parsed invoice.
                    if (_parametrosCSReporter.getCFDIMetaWSSat() != null)
                    {
                        rfcProveedor = _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc;
                        nombreProveedor = _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.razonSocial;
                        tipoComprobante = _parametrosCSReporter.getCFDIMetaWSSat().tipo;
                    }
                    else
                    {
                        rfcProveedor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getRFC()?.getRFC();
                        nombreProveedor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getNombre();
                        tipoComprobante = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();
                    }

                    // These hold the payroll complements themselves, not flags. Only whether each
                    // is null and the count of the version-1.2 list are used.
                    global::CFDI.src.Complementos.Nomina.NominaComprobante isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();
                    List<global::CFDI.src.Complementos.Nomina.NominaComprobante> isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                    string tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipoComprobante);
                    // Only received invoices have suppliers. Issued ones are skipped, and so is a
                    // null movement.
                    if (movimiento == "RECIBIDA")
                    {
                        // Skips payroll invoices of type "N". It also skips invoices that carry
                        // both payroll complements with a non-empty version-1.2 list.
                        if (tipoClave != "N" && (!(isNomina11 != null && isNomina12 != null) || isNomina12.Count == 0))
                        {
                            proveedorModel = new ProveedorModel
                            {
                                FechaUltimaFactura = Convert.ToDateTime(fechaEmision),
                                FechaPrimeraFactura = Convert.ToDateTime(fechaEmision),
                                RFC = rfcProveedor,
                                RazonSocial = nombreProveedor,
                                OrigenProcedencia = "3",
                            };

                            // The first and last invoice dates are both set to this invoice's
                            // date.
                            _proveedor.add(proveedorModel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The failure only reaches the log. Callers get a normal return either way.
                Common.Loggin.LoggerService.LogError("Error en guardar los proveedores " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Async mirror of load, with the same rules.
        /// </summary>
        public async Task loadAsync()
        {
            ProveedorModel proveedorModel = null;

            try
            {
                if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoCatalogos == "true")
                {
                    string rfcProveedor = "";
                    string nombreProveedor = "";
                    string tipoComprobante = "";
                    DateTime? fechaEmision = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
                    string movimiento = _parametrosCSReporter.getMovimiento();

                    if (_parametrosCSReporter.getCFDIMetaWSSat() != null)
                    {
                        rfcProveedor = _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc;
                        nombreProveedor = _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.razonSocial;
                        tipoComprobante = _parametrosCSReporter.getCFDIMetaWSSat().tipo;
                    }
                    else
                    {
                        rfcProveedor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getRFC()?.getRFC();
                        nombreProveedor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getNombre();
                        tipoComprobante = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();
                    }

                    global::CFDI.src.Complementos.Nomina.NominaComprobante isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();
                    List<global::CFDI.src.Complementos.Nomina.NominaComprobante> isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();

                    string tipoClave = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(tipoComprobante);
                    if (movimiento == "RECIBIDA")
                    {
                        // Worked cases: a non-null 1.1 complement with an empty 1.2 list passes
                        // because Count is 0. A null 1.1 complement with a one-item 1.2 list
                        // passes because the pair check is false. A non-null 1.1 complement with a
                        // null 1.2 list passes for the same reason. A non-null 1.1 complement with
                        // a two-item list fails both parts and is skipped. When the pair check is
                        // false, the OR short-circuits, so Count is never read on a null list.
                        if (tipoClave != "N" && (!(isNomina11 != null && isNomina12 != null) || isNomina12.Count == 0))
                        {
                            proveedorModel = new ProveedorModel
                            {
                                FechaUltimaFactura = Convert.ToDateTime(fechaEmision),
                                FechaPrimeraFactura = Convert.ToDateTime(fechaEmision),
                                RFC = rfcProveedor,
                                RazonSocial = nombreProveedor,
                                OrigenProcedencia = "3",
                            };

                            // The add is awaited inside the try, so a faulted task is caught and
                            // logged here just like a synchronous failure.
                            await _proveedor.addAsync(proveedorModel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar los proveedores " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// There is nothing to load locally for suppliers; the returned task is already completed.
        /// </summary>
        public Task loadLocalAsync()
        {
            return Task.CompletedTask;
        }
    }
}
