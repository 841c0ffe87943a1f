/*
 * Stores the withheld-tax (RetencionP) entries of one payment tax group. Each entry is mapped with
 * the document UUID, the origin and the tax group's GUID, then added through the retained-tax
 * service in list order. No GUID is generated here for the entries themselves. Exceptions reach
 * the caller unchanged, and entries added before a failure are not undone here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Pagos;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using RetencionP = CFDI.src.Complementos.Pagos.RetencionP;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    public class LoadPagoImpuestoRetenido20
    {
        IDbConnection _conection;
        private IPagoImpuestoRetenidoService _pagoImpuestoRetenido;
        public LoadPagoImpuestoRetenido20(
            IDbConnection connection,
            Configuracion configuracion,
            IPagoImpuestoRetenidoService pagoImpuesRetenidotoService = null
        )
        {
            _conection = connection;

            // An injected service is used as given; otherwise a PagoImpuestoRetenidoService is
            // built on the same connection and configuration.
            _pagoImpuestoRetenido = pagoImpuesRetenidotoService != null ? pagoImpuesRetenidotoService : new PagoImpuestoRetenidoService(_conection, configuracion);
        }

        public void load( List<RetencionP> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var x in impuestoCFDI)
                {
                    var pagoImpuestoRetenido = RetencionPExtension.MapingCFDIToModel(x, UUID, TipoProcedencia, IdGuidPagoImpuesto);

                    _pagoImpuestoRetenido.add(pagoImpuestoRetenido);
                }
            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace; a null list also arrives here as a
                // NullReferenceException.
                throw;
            }
        }
        public async Task loadAsync( List<RetencionP> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoRetenidox in impuestoCFDI)
                {
                    var pagoImpuestoRetenidos = RetencionPExtension.MapingCFDIToModel(impuestoRetenidox, UUID, TipoProcedencia, IdGuidPagoImpuesto);

                    // Each add is awaited before the next entry is mapped, so rows are written one
                    // at a time.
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
