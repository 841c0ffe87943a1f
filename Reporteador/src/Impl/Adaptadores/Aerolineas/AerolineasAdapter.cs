/*
 * Wraps an airline service so that report code can look up one airline record by CFDI uuid from a
 * collection loaded in a single call. The constructor turns the procedencia into its numeric
 * string and keeps the search parameters. It uses the injected service if one is given, or else
 * builds one from the connection and configuration. Callers must call loadAll before extraerQuick.
 * Until then, and again after Dispose, lookups return null without calling the service.
 */
using AccesoDatos.src.Contratos.AerolineasR;
using Common.Contratos;
using Common.src.Enum;
using Common.src.Model.AerolineasM;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Servicio.CFDI.AerolineaService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Aerolineas
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class AerolineasAdapter : IDisposable
    {
        private readonly IAerolineasService _aerolineasService;

        private string _tipoProcedencia;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public AerolineasAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia, 
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IAerolineasService emisorService = null)
        {
            // The procedencia is converted once, and the same string goes to both the bulk load
            // and every lookup.
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _aerolineasService = emisorService != null ? emisorService :
                new AerolineasService(connection, configuracion: configuracion);
        }

        /// <summary>
        /// Cache of this instance. It stays null until this instance calls loadAll.
        /// </summary>
        private IEnumerable<AerolineaModel> _aerolineaModels = null;

        public void loadAll()
        {
            // Replaces this instance's cache with this procedencia and these
            // parameters.
            _aerolineaModels = _aerolineasService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        /// <summary>
        /// Searches the cached collection through the service. Any exception is rethrown unchanged.
        /// </summary>
        public AerolineaModel extraerQuick(String uuid)
        {
            AerolineaModel list = null;
            try
            {
                if (_aerolineaModels != null)
                {
                    list = _aerolineasService.getListWhereFirstOrDefault(_aerolineaModels, uuid, _tipoProcedencia);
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
            if(_aerolineaModels != null)
            {
                _aerolineaModels.ToList().Clear();
                _aerolineaModels = null;
                // After the cache reference is dropped, Dispose waits for pending finalizers and
                // then forces a generation-2 collection, so it blocks until both finish.
                GC.WaitForPendingFinalizers();
                GC.Collect(2);
            }
        }
    }
}
