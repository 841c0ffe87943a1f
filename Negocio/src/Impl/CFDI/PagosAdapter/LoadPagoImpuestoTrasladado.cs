/*
 * Maps each transferred tax of a payment tax entry to a PagoImpuestoTrasladado entity and stores
 * it, passing IdGuidPagoImpuesto, the voucher UUID and the origin to the mapper. load and
 * loadAsync add the taxes in list order, and the async form awaits each insert before the next.
 * Unlike the deduction, overtime and disability loaders, nothing is logged here, so
 * LoadPagoImpuestos sees every failure.
 */
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.Servicio.PagoService;
using System;
using System.Collections.Generic;
using Negocio.src.Mappers.CFDIApi.Pagos;
using CFDI.src;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.PagosAdapter
{
    public class LoadPagoImpuestoTrasladado
    {
        private System.Data.IDbConnection _conection;
        /// <summary>
        /// Service used for every insert, either supplied through the constructor or built there.
        /// </summary>
        private IPagoImpuestoTrasladadoService _pagoImpuestoTrasladado;
        

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="pagoImpuesTrasladadoService"></param>
        public LoadPagoImpuestoTrasladado(System.Data.IDbConnection connection, Configuracion configuracion, IPagoImpuestoTrasladadoService pagoImpuesTrasladadoService = null)
        {
            _conection = connection;
            // A supplied service is used as is; otherwise a PagoImpuestoTrasladadoService on the
            // shared connection is created with a null third argument.
            _pagoImpuestoTrasladado = pagoImpuesTrasladadoService ?? new PagoImpuestoTrasladadoService(_conection, configuracion, null);
        }

        /// <summary>
        /// metodo para mapear y cargar la información 
        /// </summary>
        /// <param name="impuestoCFDI"></param>
        /// <param name="IdGuidPagoImpuesto"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public void load(List<Impuesto> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A null list throws to the caller and an empty one adds nothing;
                // LoadPagoImpuestos only calls this when the list has entries.
                foreach (var impuestoTrasladado in impuestoCFDI)
                {
                    // The mapper takes UUID before TipoProcedencia, while the payroll mappers take
                    // the origin first.
                    PagoImpuestoTrasladado pagoImpuestoTrasladado = Mappers.CFDIApi.Pagos.PagoImpuestoTrasladadoExtension.MapingCFDIToModel(impuestoTrasladado, UUID, TipoProcedencia, IdGuidPagoImpuesto);
                    _pagoImpuestoTrasladado.add(pagoImpuestoTrasladado);
                }
            }
            catch (Exception ex)
            {
                // Rethrows the error so the caller decides how it is handled; LoadPagoImpuestos
                // logs it and passes it on.
                throw;
            }
        }

        public async Task loadAsync(List<Impuesto> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoTrasladadox in impuestoCFDI)
                {
                     PagoImpuestoTrasladado pagoImpuestoTrasladado = Mappers.CFDIApi.Pagos.PagoImpuestoTrasladadoExtension.MapingCFDIToModel(impuestoTrasladadox, UUID, TipoProcedencia, IdGuidPagoImpuesto);
                    await _pagoImpuestoTrasladado.addAsync(pagoImpuestoTrasladado);
                }
            }
            catch (Exception ex)
            {
                // As in load, the exception is passed on unchanged with its stack trace.
                throw;
            }
        }
    }
}
