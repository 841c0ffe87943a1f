/*
 * Stores ImpuestosDR entries as retenciones-DR rows. Each entry is mapped by
 * PagoRetencionesDRExtension with the document UUID, the origin and the given parent GUID, then
 * added through the retenciones-DR service in list order. Exceptions reach the caller unchanged,
 * including the NullReferenceException raised for a null list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Pago_;
using CFDI.src.Complementos.Pagos;

using Negocio.src.Contratos.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    public class LoadPagoRetencionesDR
    {
        IDbConnection _conection;
        /// <summary>
        /// Despite its name, this field holds the IPagoRetencionesDRService used by both load
        /// methods.
        /// </summary>
        private IPagoRetencionesDRService _pagoImpuestoRetenido;
        public LoadPagoRetencionesDR(
            IDbConnection connection,
            Configuracion configuracion,
            IPagoRetencionesDRService pagoImpuesRetenidotoService = null
        )
        {
            _conection = connection;

            // Without an injected service, a PagoRetencionesDRService is built on the same
            // connection and configuration.
            _pagoImpuestoRetenido = pagoImpuesRetenidotoService != null ? pagoImpuesRetenidotoService : new PagoRetencionesDRService(_conection, configuracion);
        }

        public void load(List<ImpuestosDR> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var x in impuestoCFDI)
                {
                    var pagoImpuestoRetenido = PagoRetencionesDRExtension.MapingCFDIToModel(x, UUID, TipoProcedencia, IdGuidPagoImpuesto);

                    _pagoImpuestoRetenido.add(pagoImpuestoRetenido);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        public async Task loadAsync(List<ImpuestosDR> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoRetenidox in impuestoCFDI)
                {
                    var pagoImpuestoRetenidos = PagoRetencionesDRExtension.MapingCFDIToModel(impuestoRetenidox, UUID, TipoProcedencia, IdGuidPagoImpuesto);

                    // Awaited one entry at a time; rows added before a failure are not undone
                    // here.
                    await _pagoImpuestoRetenido.addAsync(pagoImpuestoRetenidos);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
