/*
 * Stores a payments complement as one parent pagos record followed by its individual payments
 * through LoadPago20. The asynchronous path also stores the totales through LoadTotales. The
 * parent gets a new GUID, is mapped with the origin, document UUID and comprobante id, and is
 * saved first. That GUID becomes the idPagos every payment row is linked to. A null complement
 * stores nothing and raises no error, and any exception, from this class or from the loaders below
 * it, is rethrown to the caller.
 */
using System;
using System.Threading.Tasks;
using CFDI.src.Complementos.Pagos_;
using Common.src.Enum;
using System.Data;
using Common.src.Model.Configuraciones;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos.Pagos_;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Agregados.CFDI.PagosAdapter;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class LoadPagos20
    {
        IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IPagosService _pagosService;

        public LoadPagos20(
            IDbConnection connection,
            Configuracion configuracion,
            IPagosService pagosService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // Without an injected service, a PagosService is built on the same connection and
            // configuration.
            _pagosService = pagosService != null ? pagosService : new PagosService(_conection, configuracion);
        }

        public void load(Pagos pagosCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if(pagosCFDI != null)
                {
                    var guid = Guid.NewGuid();

                    var pagos = PagosExtension.MapingCFDIToModel(
                        pagosCFDI,
                        guid.ToString(),
                        TipoProcedencia,
                        UUID,
                        idGuidComprobante
                        );

                    _pagosService.add(pagos);

                    // getPagos must return a list, since a null would throw here and be rethrown
                    // by the catch.
                    if (pagosCFDI.getPagos().Count > 0)
                    {
                        LoadPago20 loadPago = new LoadPago20(_conection, configuracion);
                        loadPago.load(pagosCFDI.getPagos(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception)
            {

                // Rethrown to the caller; failures inside LoadPago20 are logged there and reach
                // this point too.
                throw;
            }
        }


        /// <summary>
        /// Unlike load, this path also stores the totales after the payments.
        /// </summary>
        public async Task loadAsync(Pagos pagosCFDI, TipoProcedencia TipoProcedencia, string UUID, string idGuidComprobante)
        {
            try
            {
                if (pagosCFDI != null)
                {
                    var guid = Guid.NewGuid();

                    var pagos = PagosExtension.MapingCFDIToModel(
                        pagosCFDI,
                        guid.ToString(),
                        TipoProcedencia,
                        UUID,
                        idGuidComprobante
                        );

                    await _pagosService.addAsync(pagos);

                    //traspaso PAGO
                    if (pagosCFDI.getPagos().Count > 0)
                    {
                        LoadPago20 loadPago = new LoadPago20(_conection, configuracion);
                        await loadPago.loadAsync(pagosCFDI.getPagos(), guid.ToString(), TipoProcedencia, UUID);
                    }


                    //traspaso Totales

                    if (pagosCFDI.getTotales() != null)
                    {
                        LoadTotales loadTotales = new LoadTotales(_conection, configuracion);
                        // Totales are written only after every payment has been stored, so a
                        // failing payment keeps them from being written.
                        await loadTotales.loadAsync(pagosCFDI.getTotales(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
