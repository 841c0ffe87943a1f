/*
 * Loads every BlackOperacionesInexistentesModel record once, at construction, so that report code
 * can filter them by CFDI identifier. The injected service is used if one is given; otherwise one
 * is built from the connection and configuration. That one service does both the bulk load and the
 * filtering for each id. Dispose drops the cached collection, and any extraer call after that
 * hands null to the service.
 */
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
    public class OperacionAdapter : IDisposable
    {
        private readonly IBlackOperacionesInexistentesService _blackOperacionesInexistentesService;
        private IEnumerable<BlackOperacionesInexistentesModel> _blackOperacionesInexistentesModel;

        public OperacionAdapter(IDbConnection connection, 
            Configuracion configuracion, 
            IBlackOperacionesInexistentesService blackCreditoService = null)
        {
            _blackOperacionesInexistentesService = blackCreditoService != null ? blackCreditoService :
                   new BlackOperacionesInexistentesService(connection, configuracion: configuracion);
            // The load is eager: every instance makes one getAll call whether or not extraer is
            // ever used.
            _blackOperacionesInexistentesModel = _blackOperacionesInexistentesService.getAll();
        }
        /// <summary>
        /// extrear las operacion Inexistente's asociadas a un comprobante
        /// </summary>
        /// <param name="idGuid"></param>
        /// <returns></returns>
        /// <exception cref="Common.src.Exceptions.AdvertenciaException"></exception>
        public IEnumerable<BlackOperacionesInexistentesModel> extraer(String idGuid)
        {
            IEnumerable<BlackOperacionesInexistentesModel> list = null;
            try
            {
                // Each call filters the in-memory collection by the given id alone. No procedencia
                // value takes part here.
                list = _blackOperacionesInexistentesService.getListWhereUUID(_blackOperacionesInexistentesModel, idGuid);
            }
            catch (Exception)
            {
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_blackOperacionesInexistentesModel != null)
            {
                // Only this instance's reference is cleared. The service keeps no link to this
                // collection.
                _blackOperacionesInexistentesModel.ToList().Clear();
                _blackOperacionesInexistentesModel = null;
            }
        }
    }
}
