/*
 * Stores the transferred-tax entries of one payment tax group, linking each entry to the group's
 * GUID and the document UUID. The two entry points take different input types. load maps CFDI
 * Impuesto objects with PagoImpuestoTrasladadoExtension, while loadAsync maps TrasladoP objects
 * with TrasladosPExtension. Both then add the result through the same service. Entries are written
 * in list order, and exceptions reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Pagos;

using Negocio.src.Contratos.Pagos;
using Negocio.Servicio.PagoService;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using Impuesto = CFDI.src.Impuesto;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    public class LoadPagoImpuestoTrasladado20
    {
        IDbConnection _conection;

        private IPagoImpuestoTrasladadoService _pagoImpuestoTrasladado;
        public LoadPagoImpuestoTrasladado20(
            IDbConnection connection,
            Configuracion configuracion,
            IPagoImpuestoTrasladadoService pagoImpuesTrasladadoService = null
        )
        {
            _conection = connection;

            // Without an injected service, a PagoImpuestoTrasladadoService is built on the same
            // connection and configuration.
            _pagoImpuestoTrasladado = pagoImpuesTrasladadoService != null ? pagoImpuesTrasladadoService : new PagoImpuestoTrasladadoService(_conection, configuracion);
        }

        public void load(List<Impuesto> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var x in impuestoCFDI)
                {
                    var pagoImpuestoTrasladado =
                        PagoImpuestoTrasladadoExtension
                        .MapingCFDIToModel(
                          x,
                          UUID,
                          TipoProcedencia,
                           IdGuidPagoImpuesto);

                    // No GUID is created per entry here; the link to the tax group comes only from
                    // IdGuidPagoImpuesto.
                    _pagoImpuestoTrasladado.add(pagoImpuestoTrasladado);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// This is the overload LoadPagoImpuestos20.loadAsync calls, passing the list from
        /// getTrasladoP.
        /// </summary>
        public async Task loadAsync(List<TrasladoP> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var impuestoTrasladadox in impuestoCFDI)
                {
                    var pagoImpuestoTrasladado = TrasladosPExtension.MapingCFDIToModel(impuestoTrasladadox, UUID, TipoProcedencia, IdGuidPagoImpuesto);                    

                    await _pagoImpuestoTrasladado.addAsync(pagoImpuestoTrasladado);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
