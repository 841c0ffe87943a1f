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
    public class LocalizacionAdapter : IDisposable
    {
        /// <summary>
        /// Either the injected service or one created on the connection. The parameter name does
        /// not match the type.
        /// </summary>
        private readonly IBlackLocalizacionesService _blackLocalizacionesService;
        /// <summary>
        /// Per-instance cache of all blacklist localization findings.
        /// </summary>
        private IEnumerable<BlackLocalizacionesModel> _localizacionModel;

        public LocalizacionAdapter(IDbConnection connection, Configuracion configuracion, IBlackLocalizacionesService blackCreditoService = null)
        {
            _blackLocalizacionesService = blackCreditoService != null ? blackCreditoService :
                   new BlackLocalizacionesService(connection, configuracion: configuracion);
            // Loaded in full once. Each extraer call filters this set by guid.
            _localizacionModel = _blackLocalizacionesService.getAll();
        }
        /// <summary>
        /// extrear las localizaciones asociadas a un comprobante
        /// </summary>
        /// <param name="idGuid"></param>
        /// <returns></returns>
        /// <exception cref="Common.src.Exceptions.AdvertenciaException"></exception>
        public IEnumerable<BlackLocalizacionesModel> extraer(String idGuid)
        {
            IEnumerable<BlackLocalizacionesModel> list = null;
            try
            {
                list = _blackLocalizacionesService.getListWhereUUID(_localizacionModel, idGuid);
            }
            catch (Exception)
            {
                // Rethrows as is, so the stack trace is kept.
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_localizacionModel != null)
            {
                _localizacionModel.ToList().Clear();
                // Later extraer calls pass null to the service.
                _localizacionModel = null;
            }
        }
    }
}
