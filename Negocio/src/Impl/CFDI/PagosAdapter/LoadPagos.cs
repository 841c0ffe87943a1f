/*
 * Stores a payments complement and routes its children by version. load and loadAsync give the
 * complement a fresh Guid, map and add the Pagos row linked to the voucher by idGuidComprobante,
 * and then pass that Guid on. For version "2.0" the payments go to LoadPago20 and the totals to
 * LoadTotales. Any other version sends the payments to LoadPago, and this class loads no totals
 * for it. A null complement stores nothing, and every exception reaches the caller.
 */
using Common.src.Entidades.Pago_;
using Common.src.Enum;
using Common.src.Model.Pago;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos_;
using Negocio.src.Servicio.PagoService;
using Negocio.Servicio.PagoService;
using System;
using Negocio.src.Mappers.CFDIApi.Pagos;
using CFDI.src.Complementos.Pagos_;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.PagosAdapter
{
    public class LoadPagos
    {
        private System.Data.IDbConnection _conection;
        /// <summary>
        /// Shared with every child loader this class creates.
        /// </summary>
        private readonly Configuracion configuracion;

        private IPagosService _pagosService;
        public LoadPagos(System.Data.IDbConnection connection, Configuracion configuracion, IPagosService pagosService = null)
        {

            _conection = connection;
            this.configuracion = configuracion;
            // A supplied service is used as is; otherwise a PagosService on the same connection is
            // created with its other arguments null.
            _pagosService = pagosService ?? new PagosService(this._conection, configuracion, null,null,null); 

        }

        /// <summary>
        /// Blocks until the complement and its children are stored; exceptions are returned to the
        /// caller.
        /// </summary>
        public void load(global::CFDI.src.Complementos.Pagos_.Pagos pagosCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (pagosCFDI != null)
                {
                    // One Guid per complement, the parent key for the payments and totals below.
                    var IdGuidPago = Guid.NewGuid();
                    Common.src.Entidades.Pago_.Pagos pagos = Mappers.CFDIApi.Pagos.PagosExtension.MapingCFDIToModel(pagosCFDI, IdGuidPago.ToString(), TipoProcedencia, UUID, idGuidComprobante);
                    // If this insert throws, no child loader runs.
                    _pagosService.add(pagos);

                    // An exact string match on "2.0", so a null or differently written version
                    // takes the else branch.
                    if (pagosCFDI.getVersion() == "2.0")
                    {
                        // getPagos must not return null, or the count check throws to the caller.
                        if (pagosCFDI.getPagos().Count > 0)
                        {
                            var loadPago20 = new Negocio.src.Agregados.CFDI.Pagos20Adapter.LoadPago20(_conection, configuracion);
                            // The synchronous path blocks on the async loader;
                            // GetAwaiter().GetResult() rethrows the original exception rather than
                            // wrapping it in an AggregateException.
                            loadPago20.loadAsync(pagosCFDI.getPagos(), IdGuidPago.ToString(), TipoProcedencia, UUID).GetAwaiter().GetResult();
                        }

                        // Totals are loaded only in the 2.0 branch and only when present.
                        if (pagosCFDI.getTotales() != null)
                        {
                            var loadTotales = new Negocio.src.Agregados.CFDI.PagosAdapter.LoadTotales(_conection, configuracion);
                            loadTotales.loadAsync(pagosCFDI.getTotales(), IdGuidPago.ToString(), TipoProcedencia, UUID).GetAwaiter().GetResult();
                        }
                    }
                    else
                    {

                        if (pagosCFDI.getPagos().Count > 0)
                        {
                            var loadPago = new Impl.CFDI.PagosAdapter.LoadPago(_conection, configuracion);
                            // This older loader is called synchronously.
                            loadPago.load(pagosCFDI.getPagos(), IdGuidPago.ToString(), TipoProcedencia, UUID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Pagos_.Pagos pagosCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (pagosCFDI != null)
                {
                    var IdGuidPago = Guid.NewGuid();
                    Common.src.Entidades.Pago_.Pagos pagos = Mappers.CFDIApi.Pagos.PagosExtension.MapingCFDIToModel(pagosCFDI, IdGuidPago.ToString(), TipoProcedencia, UUID, idGuidComprobante);
                    // Awaited before the children, so the Pagos row is written first.
                    await _pagosService.addAsync(pagos);

                    // Same version routing as load, with every child awaited in turn.
                    if (pagosCFDI.getVersion() == "2.0")
                    {
                        if (pagosCFDI.getPagos().Count > 0)
                        {
                            var loadPago20 = new Negocio.src.Agregados.CFDI.Pagos20Adapter.LoadPago20(_conection, configuracion);
                            await loadPago20.loadAsync(pagosCFDI.getPagos(), IdGuidPago.ToString(), TipoProcedencia, UUID);
                        }

                        if (pagosCFDI.getTotales() != null)
                        {
                            var loadTotales = new Negocio.src.Agregados.CFDI.PagosAdapter.LoadTotales(_conection, configuracion);
                            await loadTotales.loadAsync(pagosCFDI.getTotales(), IdGuidPago.ToString(), TipoProcedencia, UUID);
                        }
                    }
                    else
                    {

                        if (pagosCFDI.getPagos().Count > 0)
                        {
                            var loadPago = new Impl.CFDI.PagosAdapter.LoadPago(_conection, configuracion);
                            // In loadAsync the async form of LoadPago is awaited.
                            await loadPago.loadAsync(pagosCFDI.getPagos(), IdGuidPago.ToString(), TipoProcedencia, UUID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors reach the caller.
                throw;
            }

        }


    }
}
