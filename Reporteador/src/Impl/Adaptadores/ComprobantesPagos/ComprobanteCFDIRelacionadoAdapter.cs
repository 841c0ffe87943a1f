/*
 * Holds a collection of ComprobanteCFDIRelacionadoResult and asks the payment service to pick out
 * the entries for a given uuid. The service is the injected one if given, or else one built from
 * the connection and configuration. The collection is created empty in the constructor, and
 * nothing in this class adds to it. extraer returns the service's result while the collection
 * exists, and null once Dispose has cleared it.
 */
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

namespace Reporteador.src.Impl.Adaptadores.ComprobantesPagos
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class ComprobanteCFDIRelacionadoAdapter : IDisposable
    {
        private readonly IComprobantePagosService _comprobantePagosService;

        private IEnumerable<ComprobanteCFDIRelacionadoResult> _comprobanteCFDIRelacionado;

        public ComprobanteCFDIRelacionadoAdapter(IDbConnection connection, Configuracion configuracion,
            IComprobantePagosService comprobantePagosService = null)
        {
            _comprobantePagosService = comprobantePagosService != null ? comprobantePagosService :
                new ComprobantePagosService(connection, configuracion: configuracion);
            // The field starts as an empty list rather than null, so extraer reaches the service
            // from the first call.
            _comprobanteCFDIRelacionado = new List<ComprobanteCFDIRelacionadoResult>();
        }
        /// <summary>
        /// Extrae un IEnumerable de objetos ComprobanteCFDIRelacionadoResult mediante un uuid.
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns>"List<ComprobanteCFDIRelacionadoResult>"</returns>
        /// <exception cref="AdvertenciaException"></exception>
        public List<ComprobanteCFDIRelacionadoResult> extraer(String uuid)
        {
            List<ComprobanteCFDIRelacionadoResult> list = null;
            try
            {
                // This guard is only false after Dispose. In that case the method returns null
                // without calling the service.
                if (_comprobanteCFDIRelacionado != null)
                {
                    list = _comprobantePagosService.getListWhereUUIDCFDIRelacionado(_comprobanteCFDIRelacionado, uuid);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            // Nulling the field is what switches extraer over to returning null.
            if (_comprobanteCFDIRelacionado != null)
            {
                _comprobanteCFDIRelacionado.ToList().Clear();
                _comprobanteCFDIRelacionado = null;
            }
        }
    }
}
