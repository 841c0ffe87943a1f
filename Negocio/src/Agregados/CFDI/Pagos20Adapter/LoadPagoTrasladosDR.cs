/*
 * Stores ImpuestosDR entries as traslados-DR rows. Each entry is mapped by
 * PagoTrasladosDRExtension with the document UUID, the origin and the given parent GUID, then
 * added through the traslados-DR service in list order. It takes the same input type as
 * LoadPagoRetencionesDR, so one ImpuestosDR list can be passed to both, each applying its own
 * mapping. Exceptions reach the caller unchanged.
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
    public class LoadPagoTrasladosDR
    {
        IDbConnection _conection;
        /// <summary>
        /// Despite its name, this field holds the IPagoTrasladosDRService.
        /// </summary>
        private IPagoTrasladosDRService _pagoImpuestoRetenido;
        public LoadPagoTrasladosDR(
            IDbConnection connection,
            Configuracion configuracion,
            IPagoTrasladosDRService pagoImpuesRetenidotoService = null
        )
        {
            _conection = connection;

            // Built on the same connection and configuration when no service is injected.
            _pagoImpuestoRetenido = pagoImpuesRetenidotoService != null ? pagoImpuesRetenidotoService : new PagoTrasladosDRService(_conection, configuracion);
        }

        public void load(List<ImpuestosDR> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var x in impuestoCFDI)
                {
                    var pagoImpuestoRetenido = PagoTrasladosDRExtension.MapingCFDIToModel(x, UUID, TipoProcedencia, IdGuidPagoImpuesto);

                    _pagoImpuestoRetenido.add(pagoImpuestoRetenido);
                }
            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace, and entries added before the
                // failure are not undone here.
                throw;
            }
        }
        public async Task loadAsync(List<ImpuestosDR> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoRetenidox in impuestoCFDI)
                {
                    var pagoImpuestoRetenidos = PagoTrasladosDRExtension.MapingCFDIToModel(impuestoRetenidox, UUID, TipoProcedencia, IdGuidPagoImpuesto);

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
