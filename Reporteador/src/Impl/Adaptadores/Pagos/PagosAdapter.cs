/*
 * Returns the payment rows of one payment id and UUID for a given source type. The constructor
 * loads all payments of that source type once. Each extraer call has the payment service filter
 * that cached list, and Dispose drops the cache.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Negocio.src.Contratos.Pagos;
using Negocio.Servicio.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Pagos
{
    public class PagosAdapter : IDisposable
    {
        private readonly IPagoService _pagoService;
        private readonly Configuracion configuracion;
        private IEnumerable<PagoModel> _pagos;
        private string _tipoProcedencia;
        /// <summary>
        /// Constructor para inicializar los parametros del adapatador
        /// </summary>
        public PagosAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia,
                                  IPagoService pagoService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);

            _pagoService = pagoService ?? new PagoService(connection, configuracion);
            // Loaded during construction, so the source type is fixed for the adapter's life;
            // another source type needs another adapter.
            _pagos = _pagoService.getAllProcedenciaCFDI(_tipoProcedencia);
            this.configuracion = configuracion;
        }
        
 
        public List<PagoModel> extraer(string idPagos, string uuid)
        {
            // Whatever the service returns, null or empty, goes straight to the caller. Unlike the
            // related-documents adapter, no empty-list fallback is added.
            List<PagoModel> pagos = null;
            try
            {
                pagos = _pagoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_pagos, uuid, idPagos, _tipoProcedencia);
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }

            return pagos;
        }
        public void Dispose()
        {
            if (_pagos != null)
            {
                _pagos.ToList().Clear();
                _pagos = null;
            }
        }


    }
}
