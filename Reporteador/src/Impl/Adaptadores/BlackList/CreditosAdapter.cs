using Common.src.Model.BlackList;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Servicio.BlackList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.BlackList
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class CreditosAdapter : IDisposable
    {
        /// <summary>
        /// Either the injected service or one created on the connection.
        /// </summary>
        private readonly IBlackCreditoService _blackCreditoService;
        /// <summary>
        /// Per-instance cache of all blacklist credit findings.
        /// </summary>
        private IEnumerable<BlackCreditosModel> _creditosModel;

        public CreditosAdapter(IDbConnection connection, Configuracion configuracion, IBlackCreditoService blackCreditoService = null)
        {
            _blackCreditoService = blackCreditoService != null ? blackCreditoService :
                   new BlackCreditoService(connection, configuracion: configuracion);
            // Every credit finding is loaded once, with no procedencia filter. extraer then
            // filters by guid in memory.
            _creditosModel = _blackCreditoService.getAll();
        }

        /// <summary>
        /// extrear los creditos asociados a un comprobante
        /// </summary>
        /// <param name="idGuid"></param>
        /// <returns></returns>
        /// <exception cref="Common.src.Exceptions.AdvertenciaException"></exception>
        public IEnumerable<BlackCreditosModel> extraer(String idGuid)
        {
            IEnumerable<BlackCreditosModel> list = null;
            try
            {
                list = _blackCreditoService.getListWhereUUID(_creditosModel, idGuid);
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the stack trace is preserved.
                throw;
            }
            return list;
        }



        public void Dispose()
        {
            if (_creditosModel != null)
            {
                _creditosModel.ToList().Clear();
                // Later extraer calls hand a null cache to the service.
                _creditosModel = null;
            }
        }
    }
}
