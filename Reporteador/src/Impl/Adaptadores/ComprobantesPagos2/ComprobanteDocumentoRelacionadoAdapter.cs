/*
 * Pairs the payment service with a collection of ComprobanteDocumentoRelacionadoResult and lets
 * report code fetch the entries for one uuid. The constructor uses the injected service or builds
 * one from the connection and configuration. It creates the collection as an empty list, and no
 * member shown here fills it. extraer hands that collection and the uuid to the service and
 * returns whatever list the service gives back. Dispose then drops the collection.
 */
using AccesoDatos.src.Contratos.Pagos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.ComprobantesPagos2
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class ComprobanteDocumentoRelacionadoAdapter : IDisposable
    {
        private readonly IComprobantePagosService _comprobantePagosService;

        private IEnumerable<ComprobanteDocumentoRelacionadoResult> _comprobanteDocumentoRelacionado;

        public ComprobanteDocumentoRelacionadoAdapter(IDbConnection connection, Configuracion configuracion,
            IComprobantePagosService comprobantePagosService = null)
        {
            _comprobantePagosService = comprobantePagosService != null ? comprobantePagosService :
                new ComprobantePagosService(connection, configuracion: configuracion);
            // Empty but not null, so the first operand of the check in extraer is true and the
            // service gets called.
            _comprobanteDocumentoRelacionado = new List<ComprobanteDocumentoRelacionadoResult>();
        }
        /// <summary>
        /// Extrae un IEnumerable de objetos ComprobanteDocumentoRelacionadoResult mediante un uuid.
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns>"List<ComprobanteDocumentoRelacionadoResult>"</returns>
        /// <exception cref="AdvertenciaException"></exception>
        public List<ComprobanteDocumentoRelacionadoResult> extraer(String uuid)
        {
            List<ComprobanteDocumentoRelacionadoResult> list = null;
            try
            {
                if (_comprobanteDocumentoRelacionado != null || _comprobanteDocumentoRelacionado.Count() > 0)
                {
                    // Filtering happens in the service, over the collection held here. This class
                    // only passes the uuid along.
                    list = _comprobantePagosService.getListWhereUUIDDocumentoRelacionado(_comprobanteDocumentoRelacionado, uuid);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return list;
        }



        /// <summary>
        /// This releases only this instance's collection. The service itself is not disposed.
        /// </summary>
        public void Dispose()
        {
            if (_comprobanteDocumentoRelacionado != null)
            {
                _comprobanteDocumentoRelacionado.ToList().Clear();
                _comprobanteDocumentoRelacionado = null;
            }
        }
    }
}
