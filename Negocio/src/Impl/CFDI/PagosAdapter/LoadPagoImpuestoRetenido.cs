/*
 * Maps each withheld tax of a payment into a row tied to the parent id passed in, and adds it
 * through a PagoImpuestoRetenido service, either blocking or awaited. There is no try/catch here,
 * so any exception, including one from a null list, goes straight to the caller.
 */
using CFDI.src;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.Servicio.PagoService;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.PagosAdapter
{
    public class LoadPagoImpuestoRetenido
    {
        private IDbConnection _conection;
        private IPagoImpuestoRetenidoService _pagoImpuestoRetenido;

        public LoadPagoImpuestoRetenido(IDbConnection connection,Configuracion configuracion, IPagoImpuestoRetenidoService? pagoImpuesRetenidotoService = null)
        {
            _conection = connection;
            // A null argument selects the default service over the same connection and
            // configuration.
            _pagoImpuestoRetenido = null == pagoImpuesRetenidotoService ? new PagoImpuestoRetenidoService(_conection, configuracion) : pagoImpuesRetenidotoService;
        }

        public void load(List<Impuesto> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia,string UUID)
        {
            foreach (var impuesto in impuestoCFDI)
            {
                // IdGuidPagoImpuesto links each row to its parent and is the same for every tax in
                // the list.
                var impuestoMaping = PagoImpuestoRetenidoExtension.MapingCFDIToModel(impuesto, UUID,  TipoProcedencia, IdGuidPagoImpuesto);
                _pagoImpuestoRetenido.add(impuestoMaping);
            }
        }

        public async Task loadAsync(List<Impuesto> impuestoCFDI, string IdGuidPagoImpuesto, TipoProcedencia TipoProcedencia, string UUID)
        {
            foreach (var impuestoRetenido in impuestoCFDI)
            {
                var impuestoMaping = PagoImpuestoRetenidoExtension.MapingCFDIToModel(impuestoRetenido, UUID, TipoProcedencia, IdGuidPagoImpuesto);
                // Each add is awaited before the next tax is mapped, so rows are written one at a
                // time in list order.
                await  _pagoImpuestoRetenido.addAsync(impuestoMaping);
            }
        }
    }
}
